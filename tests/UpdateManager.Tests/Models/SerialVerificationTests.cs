/*
 * Checks how serial numbers are mapped to device types: VerifySerialModel.ValidateChain and
 * OfferValidator.Validate append ValidationResult entries to a list the caller passes in, and
 * Chain returns the device types found there, in order. The cases cover one serial per family,
 * serials that match two models, offer serials, the demo serial, empty and malformed input, and
 * serials that must be refused. The SettingsModel is built with null repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UpdateManager.Models;
using UpdateManager.Models.DeviceVerification;
using UpdateManager.Services.Devices.Oblatra460Update;
using UpdateManager.Services.Devices.OblatraSmart;
using UpdateManager.Services.Devices.OblatraSmartPlus;
using UpdateManager.Services.Devices.OblatraSmartProUsd;
using UpdateManager.Services.Devices.RapidcountB20;
using UpdateManager.Services.Devices.RapidcountB40;
using UpdateManager.Services.Devices.RapidcountB40.Demo;
using UpdateManager.Services.Devices.RapidcountBc1000;
using UpdateManager.Services.Devices.RapidcountBc1000.Demo;
using UpdateManager.Services.Devices.RapidcountCompact;
using UpdateManager.Services.Devices.RapidcountS85R2;
using UpdateManager.Services.Devices.RapidcountT250R1;
using UpdateManager.Services.Devices.Removable.RapidcountX300PVb;
using UpdateManager.Services.Devices.RenroraSt150;
using UpdateManager.Services.Devices.RsScaleR1;
using UpdateManager.Services.Devices.UpdateBox;
using Xunit;

namespace UpdateManager.Tests.Models
{
    public class SerialVerificationTests
    {
        /// <summary>
        /// A pre-filled validation list lets a test show how results already found combine with new
        /// ones.
        /// </summary>
        private static List<Type> Chain(string serial, IList<ValidationResult> validation = null)
        {
            validation = validation ?? new List<ValidationResult>();
            new VerifySerialModel(new SettingsModel(null, null)).ValidateChain(serial, validation);
            return validation.Select(v => v.Device).ToList();
        }

        [Theory]
        [InlineData("B20201412345", typeof(RapidcountB20Device))]
        [InlineData("B40201412345", typeof(RapidcountB40Device))]
        [InlineData("1234WB12345", typeof(RapidcountB40Device))]
        [InlineData("3338D00100", typeof(RapidcountBc1000Device))]
        [InlineData("EC123A4567", typeof(RenroraSt150Device))]
        [InlineData("3642XP00001", typeof(RapidcountX300PVbRemovableDevice))]
        [InlineData("4946D00001", typeof(RapidcountS85R2Device))]
        [InlineData("2424C00001", typeof(RapidcountCompactDevice))]
        [InlineData("4948H00001", typeof(Oblatra460UpdateDevice))]
        [InlineData("1234B00001", typeof(RsScaleR1Device))]
        [InlineData("2635S00001", typeof(OblatraSmartPlusDevice))]
        [InlineData("1526S00001", typeof(OblatraSmartDevice))]
        [InlineData("2835U00042", typeof(UpdateBoxDevice))]
        public void EachFamilyValidatorNamesItsDevice(string serial, Type device)
        {
            // Exactly one result, of exactly this type.
            Assert.Equal(new[] { device }, Chain(serial));
        }

        [Fact]
        public void SerialOfTwoModelsGivesBothOnceEach()
        {
            // Both matching models are listed, in this order.
            Assert.Equal(new[] { typeof(RapidcountS85R2Device), typeof(Oblatra460UpdateDevice) }, Chain("08D1234567"));
            Assert.Equal(new[] { typeof(RapidcountB20Device), typeof(RapidcountB40Device) }, Chain("1234W12345"));

            var known = new List<ValidationResult> { new ValidationResult { Device = typeof(RapidcountT250R1Device) } };
            // The listed T250R1 entry is kept, and the banking device is added without a second
            // T250R1 entry.
            Assert.Equal(new[] { typeof(RapidcountT250R1Device), typeof(RapidcountT250R1BankingDevice) }, Chain("4947E00001", known));
        }

        [Fact]
        public void OfferSerialGivesItsOffer()
        {
            var validation = new List<ValidationResult>();
            // Lowercase "s": the offer validator still gives OblatraSmartDevice, with NoOffer as
            // its order offer.
            new OfferValidator().Validate("2424s00001", validation);

            var offer = Assert.Single(validation);
            Assert.Equal(typeof(OblatraSmartDevice), offer.Device);
            Assert.IsType<NoOffer>(offer.OrderOffer);

            validation.Clear();
            new OfferValidator().Validate("2739S01001", validation);
            Assert.Equal(typeof(OblatraSmartProUsdDevice), Assert.Single(validation).Device);
        }

        [Fact]
        public void DemoSerialGivesTheDemoDevices()
        {
            var devices = Chain("DEMO");

            Assert.Contains(typeof(RapidcountB40DemoDevice), devices);
            Assert.Contains(typeof(RapidcountBc1000DemoDevice), devices);
            // Each demo device appears only once.
            Assert.Equal(devices.Distinct(), devices);
        }

        [Fact]
        public void EmptyOrMalformedSerialGivesNoResult()
        {
            // An empty serial adds nothing.
            Assert.Empty(Chain(string.Empty));

            IEnumerable<ValidationResult> raised = null;
            var model = new VerifySerialModel(new SettingsModel(null, null));
            model.SerialValidated += (s, e) => raised = e.Validations;
            // The event is raised even when nothing matches, carrying an empty collection and not
            // null.
            model.Validate("12ab-34");

            Assert.NotNull(raised);
            Assert.Empty(raised);
        }

        [Theory]
        [InlineData("4646D00001")]
        [InlineData("3338D00300")]
        [InlineData("2424S00001")]
        public void ProductionDateOutsideTheAllowedRangeIsRefused(string serial)
        {
            // Each serial is close to one accepted above, yet the chain adds no result at all.
            Assert.Empty(Chain(serial));
        }
    }
}
