// Stand-in for the currency-alert web service that the program's GarreZaServices client calls.
// It keeps push IDs, their extended data and subscriptions in memory, reads the currencies and an
// hourly rate history from Data/, and serves the update files and alert images in Data/.
using GarreZaStandIn;
using Microsoft.Extensions.FileProviders;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSoapCore();
builder.Services.AddHttpContextAccessor();
builder.Services.AddSingleton(new RateData(Path.Combine(AppContext.BaseDirectory, "Data")));
builder.Services.AddSingleton<IGarreZaServices, GarreZaService>();

var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<IGarreZaServices>("/GarreZaServices.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.UseStaticFiles(new StaticFileOptions { FileProvider = new PhysicalFileProvider(Path.Combine(AppContext.BaseDirectory, "Data")) });
app.MapGet("/alerts/{id:int}", (string id, IGarreZaServices service) => Results.Text(((GarreZaService)service).DescribeAlert(id)));
app.Run();
