using System.Collections.Generic;
using System.Linq;
using iCurrency_Desktop.LimitedSecurityWebServices;
using iCurrency_Desktop.Subscriptions;
using Xunit;

namespace iCurrency_Desktop.Tests
{
    public class SubscriptionManagerTests
    {
        public SubscriptionManagerTests()
        {
            App.Start();
        }

        [Fact]
        public void DefaultLimitsSurroundThePairRate()
        {
            CDS eur = Program.Subscriptions.CurrencyDataForCode("EUR"), jpy = Program.Subscriptions.CurrencyDataForCode("JPY");
            double min, max;
            Program.Subscriptions.getDefaultMinMaxValues(eur, jpy, out min, out max);
            double rate = 151.42 / 0.9215;
            Assert.True(min < rate && rate < max && min > rate * 0.8 && max < rate * 1.2);
        }

        [Fact]
        public void StoredLimitsAreKeptUnlessResetOrUnreadable()
        {
            var subscription = new ESwID { from = "EUR", to = "JPY", vMin = "150.5", vMax = "170.25" };
            double min, max, defaultMin, defaultMax;
            Program.Subscriptions.getDefaultMinMaxValues(subscription, out min, out max, false);
            Assert.Equal(150.5, min);
            Assert.Equal(170.25, max);

            Program.Subscriptions.getDefaultMinMaxValues(Program.Subscriptions.CurrencyDataForCode("EUR"), Program.Subscriptions.CurrencyDataForCode("JPY"), out defaultMin, out defaultMax);
            Program.Subscriptions.getDefaultMinMaxValues(subscription, out min, out max, true);
            Assert.Equal(defaultMin, min);
            subscription.vMax = "n/a";
            Program.Subscriptions.getDefaultMinMaxValues(subscription, out min, out max, false);
            Assert.Equal(defaultMax, max);
        }

        [Fact]
        public void LoadedListsAreCachedForTheNextStart()
        {
            Program.Services.NewExtendedSubscription(Program.Settings.AppID, Program.Settings.MyPushID, "GBP", "USD", 24, 1, 1, 1, 2, 0, 0, 0, "1");
            bool raised = false;
            Program.Subscriptions.SubscriptionsLoaded += (s, e) => raised = true;
            Program.Subscriptions.LoadSubscriptions();
            Assert.True(raised);
            List<string> ids = Program.Subscriptions.MySubscriptions.Select(s => s.ID).ToList();

            var next = new SubscriptionManager();
            next.LoadSubscriptionsFromFile();
            next.LoadAllCurrenciesFromFile();
            Assert.Equal(ids, next.MySubscriptions.Select(s => s.ID));
            Assert.Equal(6, next.AllCurrencies.Count);
        }

        [Fact]
        public void FailedLoadKeepsWhatWasLoaded()
        {
            Program.Services.Url = "http://localhost:1/nothing";
            Program.Subscriptions.LoadAllCurrencies();
            Assert.Equal(6, Program.Subscriptions.AllCurrencies.Count);
            Assert.Equal(Communications.CommunicationsStatus.Error, Program.Communications.Status);
        }

        [Fact]
        public void AlertImageIsRaised()
        {
            ES created = Program.Services.NewExtendedSubscription(Program.Settings.AppID, Program.Settings.MyPushID, "EUR", "USD", 24, 0.0001, 1, 1, 2, 0, 0, 0, "1");
            var alerts = new List<AlertImageReceivedEventArgs>();
            Program.Subscriptions.AlertImageReceived += (s, e) => alerts.Add(e);
            Program.Subscriptions.GetAlerts();
            Assert.NotEmpty(alerts);
            Assert.All(alerts, a => Assert.True(a.Image.Width > 0 && a.URL.EndsWith("/alerts/" + a.AlertNo)));
        }
    }
}
