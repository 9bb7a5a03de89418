using System;
using Welririx.Core.Data;
using Xunit;
using Codes = Welririx.AssetManagement.AgencyDefined.SimpleAgencyAsset.PositionCodes;

namespace Welririx.AssetManagement.AgencyDefined.Tests
{
    /// <summary>Rules of SimpleAgencyAsset behind the install and exchange screens, on a copy of the seed.</summary>
    public class SimpleAgencyAssetRulesTests
    {
        private const string History = "Welririx.AssetManagement.LocationHistory";

        private static SimpleAgencyAsset Load(int key)
        {
            var asset = new SimpleAgencyAsset { AssetKey = key };
            Assert.False(asset.LoadByKey().IsNoDataFound);
            return asset;
        }

        /// <summary>Gives the type the "Install" attribute: its assets then need a position at an address.</summary>
        private static void RequirePositions(int assetType)
        {
            var kind = new AssetAttributeType { Code = "Install" };
            Assert.True(kind.Add().IsSuccess);
            var attribute = new AssetAttribute();
            attribute.AttributeType.AttributeTypeKey = kind.AttributeTypeKey;
            Assert.True(attribute.Add().IsSuccess);
            var link = new AssetTypeAttribute();
            link.AssetType.AssetType = assetType;
            link.Attribute.AttributeKey = attribute.AttributeKey;
            Assert.True(link.Add().IsSuccess);
        }

        /// <summary>At 1 Install Test Way (WM-4004 holds position 1): 10, 1 and -1 are refused, nothing is stored.</summary>
        [Fact]
        public void InstallRefusesAPositionAboveTheMaximumTakenOrNotValid()
        {
            using (new TempStore())
            {
                var meter = Load(4000);
                meter.Asset.Address.AddressKey = 4000;
                meter.Position = SimpleAgencyAsset.MaxPosition + 1;
                Assert.Equal(Codes.PositionExceedsMax, meter.InstallAsset().Code);
                meter.Position = 1;
                Assert.Equal(Codes.PositionIsOccupied, meter.InstallAsset().Code);
                meter.Position = -1;
                Assert.Equal(Codes.PositionNotValid, meter.InstallAsset().Code);
                Assert.Equal(1, Load(4000).Address.AddressKey);
                Assert.Null(Store.FindRow(History, "Asset", 4000));
            }
        }

        /// <summary>A type with the Install attribute needs a position at a real address.</summary>
        [Fact]
        public void InstallWithoutAPositionIsRefusedWhenTheTypeRequiresOne()
        {
            using (new TempStore())
            {
                RequirePositions(11);
                var meter = Load(4000);
                meter.Asset.Address.AddressKey = 4000;
                bool required = false;
                meter.IsPositionRequired(meter.Address, ref required);
                Assert.True(required);
                Assert.Equal(Codes.NoPositionFound, meter.InstallAsset().Code);
                Assert.Equal(1, Load(4000).Address.AddressKey);
                Assert.Null(Store.FindRow(History, "Asset", 4000));
            }
        }

        /// <summary>Address, position (the maximum is allowed), date and reading are stored, with a history row.</summary>
        [Fact]
        public void InstallStoresAddressPositionDateAndReading()
        {
            using (new TempStore())
            {
                var meter = Load(4000);
                meter.Asset.Address.AddressKey = 4000;
                meter.Position = SimpleAgencyAsset.MaxPosition;
                meter.InstalledDate = new DateTime(2024, 5, 1);
                meter.TotalUsage = 12.5;
                Assert.True(meter.InstallAsset().IsSuccess);

                var stored = Load(4000);
                Assert.Equal(4000, stored.Address.AddressKey);
                Assert.Equal(SimpleAgencyAsset.MaxPosition, stored.Position);
                Assert.Equal(new DateTime(2024, 5, 1), stored.InstalledDate);
                Assert.Equal(12.5, stored.TotalUsage);
                var row = Store.FindRow(History, "Asset", 4000);
                Assert.Equal("4000", row["Address"]);
                Assert.Equal("9", row["Position"]);
                Assert.Equal("2024-05-01T00:00:00", row["InstalledDate"]);
            }
        }

        /// <summary>WM-5012 (address 5001, position 3: its own does not count as taken) for WM-4001.</summary>
        [Fact]
        public void ExchangeRemovesTheOldAssetAndInstallsTheNewOneAtItsPlace()
        {
            using (new TempStore())
            {
                var old = Load(5012);
                old.TotalUsage = 140.5;
                var replacement = Load(4001);
                replacement.InstalledDate = new DateTime(2024, 7, 1);
                Assert.True(old.ExchangeAsset(replacement).IsSuccess);

                old = Load(5012);
                Assert.Equal(1, old.Address.AddressKey);
                Assert.Equal(0, old.Position);
                Assert.Equal(140.5, old.TotalUsage);
                Assert.Equal("2024-07-01T00:00:00", Store.FindRow(History, "LocationHistoryKey", 5012)["RemovedDate"]);

                replacement = Load(4001);
                Assert.Equal(5001, replacement.Address.AddressKey);
                Assert.Equal(3, replacement.Position);
                Assert.Equal(new DateTime(2024, 7, 1), replacement.InstalledDate);
                var row = Store.FindRow(History, "Asset", 4001);
                Assert.Equal("5001", row["Address"]);
                Assert.Equal("3", row["Position"]);
            }
        }

        /// <summary>WM-4002 is installed with no position; once the type needs one, its exchange stores nothing.</summary>
        [Fact]
        public void ExchangeForAnAssetThatCannotBeInstalledStoresNothing()
        {
            using (new TempStore())
            {
                var old = Load(4002);
                old.Asset.Address.AddressKey = 6;
                Assert.True(old.InstallAsset().IsSuccess);
                RequirePositions(11);
                int rows = Store.GetRows(History).Count;

                var replacement = Load(4003);
                replacement.InstalledDate = new DateTime(2024, 7, 1);
                Assert.Equal(Codes.NoPositionFound, Load(4002).ExchangeAsset(replacement).Code);
                Assert.Equal(6, Load(4002).Address.AddressKey);
                Assert.Equal(1, Load(4003).Address.AddressKey);
                Assert.Equal(rows, Store.GetRows(History).Count);
                Assert.Equal("", Store.FindRow(History, "Asset", 4002)["RemovedDate"]);
            }
        }
    }
}
