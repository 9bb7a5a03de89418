/*
 * Checks SimpleAgencyAsset's install and exchange rules inside a TempStore scope. Install must
 * refuse a position above MaxPosition or below zero, and must refuse a missing position once the
 * type has the Install attribute. An exchange whose replacement cannot be installed must leave
 * both assets and the location history unchanged. Load reads a fresh copy each time, so the
 * asserts see stored state rather than the objects the rules were run on.
 */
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
            // Stops the test when the key has no row, instead of carrying on with an empty asset.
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
            // The attribute type, the attribute and the type link are added in that order, because
            // each one needs the key of the one added before it.
            Assert.True(attribute.Add().IsSuccess);
            var link = new AssetTypeAttribute();
            link.AssetType.AssetType = assetType;
            link.Attribute.AttributeKey = attribute.AttributeKey;
            Assert.True(link.Add().IsSuccess);
        }

        /// <summary>At 1 Install Test Way: 10 and -1 are refused, nothing is stored.</summary>
        [Fact]
        public void InstallRefusesAPositionAboveTheMaximumOrNotValid()
        {
            using (new TempStore())
            {
                var meter = Load(4000);
                meter.Asset.Address.AddressKey = 4000;
                // MaxPosition + 1 is the first value over the limit; -1 then checks the lower
                // bound, which has its own code.
                meter.Position = SimpleAgencyAsset.MaxPosition + 1;
                Assert.Equal(Codes.PositionExceedsMax, meter.InstallAsset().Code);
                meter.Position = -1;
                Assert.Equal(Codes.PositionNotValid, meter.InstallAsset().Code);
                // A fresh load still shows address key 1 and no LocationHistory row exists for
                // 4000, so neither refused install wrote anything.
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
                // IsPositionRequired reports through the ref flag, which starts false, so a true
                // value can only come from the call.
                meter.IsPositionRequired(meter.Address, ref required);
                Assert.True(required);
                Assert.Equal(Codes.NoPositionFound, meter.InstallAsset().Code);
                Assert.Equal(1, Load(4000).Address.AddressKey);
                Assert.Null(Store.FindRow(History, "Asset", 4000));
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
                // 4002 is installed before the type requires positions, so this succeeds without
                // one; RequirePositions runs afterwards so that the exchange meets the new rule.
                Assert.True(old.InstallAsset().IsSuccess);
                RequirePositions(11);
                // The row count is taken after the install, so an equal count later shows that the
                // exchange added no history rows.
                int rows = Store.GetRows(History).Count;

                var replacement = Load(4003);
                replacement.InstalledDate = new DateTime(2024, 7, 1);
                Assert.Equal(Codes.NoPositionFound, Load(4002).ExchangeAsset(replacement).Code);
                Assert.Equal(6, Load(4002).Address.AddressKey);
                Assert.Equal(1, Load(4003).Address.AddressKey);
                Assert.Equal(rows, Store.GetRows(History).Count);
                // RemovedDate is still blank, so the exchange did not close 4002's history row.
                Assert.Equal("", Store.FindRow(History, "Asset", 4002)["RemovedDate"]);
            }
        }
    }
}
