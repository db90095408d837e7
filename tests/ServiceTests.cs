using System;
using System.Linq;
using iCurrency_Desktop.DalviRelWebServices;
using iCurrency_Desktop.LimitedSecurityWebServices;
using Xunit;

namespace iCurrency_Desktop.Tests
{
    public class ServiceTests
    {
        readonly GarreZaServices services = new GarreZaServices();
        readonly string pushID = "TEST:" + Guid.NewGuid();

        [Fact]
        public void SecondRegistrationIsRefused()
        {
            int id;
            Assert.True(int.TryParse(services.AddExtendedSubscriptionID("app", pushID), out id));
            Assert.Contains("PUSH ID ALREADY EXISTS", services.AddExtendedSubscriptionID("app", pushID));
        }

        [Fact]
        public void SubscriptionIsCreatedEditedAndListed()
        {
            services.AddExtendedSubscriptionID("app", pushID);
            ES created = services.NewExtendedSubscription("app", pushID, "EUR", "USD", 24, 1.5, 1, 1.0, 1.2, 0, 0, 0, "1");
            Assert.Equal("EUR", created.from);
            Assert.Equal("24", created.hours);

            IS edited = services.EditIncreasedSubscription("app", pushID, "EUR", "USD", 24, 1.5, "GBP", "JPY", 12, 2.0, 0, 180, 200, 1, 0, 0, "0", 0)[0];
            Assert.Equal("GBP", edited.from);

            ESwID listed = services.GetExtendedSubscriptions("app", pushID).Single();
            Assert.Equal(edited.ID, listed.ID);
            Assert.Equal("JPY", listed.to);
            Assert.Equal("12", listed.hours);
            Assert.Equal("true", listed.isValuePushable);
        }

        [Fact]
        public void ErrorsAreAnsweredThroughFrom()
        {
            services.AddExtendedSubscriptionID("app", pushID);
            Assert.StartsWith("Error", services.NewExtendedSubscription("app", pushID, "XXX", "USD", 24, 1, 1, 1, 2, 0, 0, 0, "1").from);
            Assert.StartsWith("Error", services.NewExtendedSubscription("app", pushID, "EUR", "CHF", 25, 1, 1, 1, 2, 0, 0, 0, "1").from);
            Assert.StartsWith("Error", services.EditIncreasedSubscription("app", pushID, "EUR", "USD", 24, 1, "EUR", "USD", 24, 1, 1, 1, 2, 0, 0, 0, "1", 0)[0].from);
        }
    }
}
