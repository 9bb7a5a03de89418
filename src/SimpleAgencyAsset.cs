using System;
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Property;
using Welririx.Resources;

namespace Welririx.AssetManagement.AgencyDefined
{
    /// <summary>
    /// A location code of a simple asset (area, sub-area, district, location) as the screens bind
    /// it. The code itself is kept by the platform asset.
    /// </summary>
    public class CodeValue
    {
        private readonly Func<string> getCode;
        private readonly Action<string> setCode;

        /// <summary>A code kept by its owner, read and written through the two delegates.</summary>
        public CodeValue(Func<string> getCode, Action<string> setCode)
        {
            this.getCode = getCode;
            this.setCode = setCode;
        }

        public string Code
        {
            get { return getCode() ?? NullDefault.StringDefault; }
            set { setCode(value); }
        }
    }

    /// <summary>
    /// A simple agency asset: one item that is installed at an address (and position), exchanged
    /// for another, and removed again. Its Address is the platform asset's address, so an asset
    /// is installed when Asset.Address.AddressKey is greater than 1.
    /// </summary>
    public interface ISimpleAgencyAsset : IBaseAsset
    {
        int AssetKey { get; set; }
        IAssetType AssetType { get; }
        string ID { get; set; }
        bool IsLoaded { get; }
        IAddress Address { get; }
        DateTime InstalledDate { get; set; }
        int Position { get; set; }
        double TotalUsage { get; set; }
        ServiceStatus ServiceStatus { get; }
        DateTime ExpireDate { get; set; }
        IEmployee ExpiredBy { get; }
        IAsset SubunitOf { get; }
        string UnitDesc { get; set; }
        UnitType UnitType { get; }
        CodeValue Area { get; }
        CodeValue SubArea { get; }
        CodeValue District { get; }
        CodeValue Location { get; }
        string MapNumber { get; set; }
        IParcel Parcel { get; }
        double XCoordinate { get; set; }
        double YCoordinate { get; set; }
        double ZCoordinate { get; set; }

        /// <summary>Whether an asset of this type installed at the address needs a position.</summary>
        Result IsPositionRequired(IAddress address, ref bool required);
        /// <summary>Saves the install of this loaded asset at Asset.Address and Position.</summary>
        Result InstallAsset();
        /// <summary>Takes this installed asset off its address as of the date, keeping its reading and status.</summary>
        Result RemoveAsset(DateTime removedDate);
        /// <summary>Removes this asset and installs the other one at the same address and position.</summary>
        Result ExchangeAsset(ISimpleAgencyAsset installable);
    }

    /// <summary>The simple agency assets that are subunits of one asset.</summary>
    public interface ISimpleAgencyAssetCollection : IComponent, IEnumerable<ISimpleAgencyAsset>
    {
        int SubunitOf { get; set; }
        int Count { get; }
    }

    /// <summary>
    /// Simple agency asset. Position rules on install: a required position that is missing fails
    /// with 4610003, a position above MaxPosition with 4610004, a position that another installed
    /// asset of the type holds at the address with 4610005, and a position below 1 with 4610006.
    /// Each install and removal is also kept in the platform's location history.
    /// </summary>
    public class SimpleAgencyAsset : AgencyBaseAsset, ISimpleAgencyAsset
    {
        /// <summary>Result codes of the position rules.</summary>
        public struct PositionCodes
        {
            public const long NoPositionFound = 4610003;
            public const long PositionExceedsMax = 4610004;
            public const long PositionIsOccupied = 4610005;
            public const long PositionNotValid = 4610006;
        }

        /// <summary>Positions at one address are numbered 1 to MaxPosition.</summary>
        public const int MaxPosition = 9;

        /// <summary>Attribute of an asset type whose assets are installed at positions.</summary>
        private const string InstallAttribute = "Install";
        private const string LocationHistoryMoniker = "Welririx.AssetManagement.LocationHistory";

        private readonly ServiceStatus serviceStatus = new ServiceStatus();
        private readonly UnitType unitType = new UnitType();
        private readonly Employee expiredBy = new Employee();
        private readonly IAsset subunitOf = ServerApplication.NewComponent<IAsset>();

        public SimpleAgencyAsset()
        {
            Area = new CodeValue(() => Asset.Area, v => Asset.Area = v);
            SubArea = new CodeValue(() => Asset.SubArea, v => Asset.SubArea = v);
            District = new CodeValue(() => Asset.District, v => Asset.District = v);
            Location = new CodeValue(() => Asset.Location, v => Asset.Location = v);
        }

        public string ID
        {
            get { return Asset.ID; }
            set { Asset.ID = value; }
        }

        public IAddress Address { get { return Asset.Address; } }

        public DateTime InstalledDate { get; set; } = NullDefault.DateTimeDefault;
        public int Position { get; set; } = NullDefault.IntDefault;
        public double TotalUsage { get; set; }
        public ServiceStatus ServiceStatus { get { return serviceStatus; } }
        public DateTime ExpireDate { get; set; } = NullDefault.DateTimeDefault;
        public IEmployee ExpiredBy { get { return expiredBy; } }
        public IAsset SubunitOf { get { return subunitOf; } }
        public string UnitDesc { get; set; } = NullDefault.StringDefault;
        public UnitType UnitType { get { return unitType; } }
        public double XCoordinate { get; set; }
        public double YCoordinate { get; set; }
        public double ZCoordinate { get; set; }

        public CodeValue Area { get; private set; }
        public CodeValue SubArea { get; private set; }
        public CodeValue District { get; private set; }
        public CodeValue Location { get; private set; }

        public string MapNumber
        {
            get { return Asset.MapNumber; }
            set { Asset.MapNumber = value; }
        }

        public IParcel Parcel { get { return Asset.Parcel; } }

        /// <summary>The unit of work of the unit type for this asset type (the usage unit); "" when none.</summary>
        public string UsageUnit
        {
            get
            {
                IAssetTypeUnitType link = ServerApplication.NewComponent<IAssetTypeUnitType>();
                link.AssetType = AssetType;
                link.UnitType.Code = UnitType.Code;
                Result result = link.Load();
                return result.IsSuccess && !result.IsNoDataFound ? link.UnitOfWork.Code : NullDefault.StringDefault;
            }
        }

        /// <summary>A position is required at a real address for a type with the Install attribute.</summary>
        public Result IsPositionRequired(IAddress address, ref bool required)
        {
            IAssetType type = ServerApplication.NewComponent<IAssetType>();
            type.AssetType = AssetType.AssetType;
            Result result = type.LoadByKey();
            required = result.IsSuccess && !result.IsNoDataFound
                && type.HasAttribute(InstallAttribute) && address.AddressKey > 1;
            return result;
        }

        public Result InstallAsset()
        {
            Result result = CheckPosition(NullDefault.IntDefault);
            if (result.IsSuccess)
            {
                result += Update();
            }
            if (result.IsSuccess)
            {
                IComponent history = (IComponent)ServerApplication.NewComponent(LocationHistoryMoniker);
                result += history.SetProperty("Asset", AssetKey);
                result += history.SetProperty("Address", Asset.Address.AddressKey);
                result += history.SetProperty("Position", Position);
                result += history.SetProperty("InstalledDate", InstalledDate);
                result += history.Add();
            }
            return result;
        }

        public Result RemoveAsset(DateTime removedDate)
        {
            DBOperativeCollection open = new DBOperativeCollection();
            open.Add(new IDOperativeByCommonID("AssetManagement", "LocationHistory.Asset.AssetKey", ComparisonOperator.Equal, AssetKey));
            open.Add(new IDOperativeByCommonID("AssetManagement", "LocationHistory.RemovedDate", ComparisonOperator.Equal, NullDefault.DateTimeDefault));

            Asset.Address.AddressKey = 1;
            Position = NullDefault.IntDefault;
            Result result = Update();
            foreach (IComponent history in Store.Search(LocationHistoryMoniker, open))
            {
                result += history.SetProperty("RemovedDate", removedDate);
                result += history.Update();
            }
            return result;
        }

        /// <summary>
        /// The new asset takes this one's address and position as of its InstalledDate. Its position
        /// is checked before anything is saved; this asset's own position does not count as taken.
        /// </summary>
        public Result ExchangeAsset(ISimpleAgencyAsset installable)
        {
            SimpleAgencyAsset newAsset = (SimpleAgencyAsset)installable;
            newAsset.Asset.Address.AddressKey = Asset.Address.AddressKey;
            newAsset.Position = Position;

            Result result = newAsset.CheckPosition(AssetKey);
            if (result.IsSuccess)
            {
                result += RemoveAsset(newAsset.InstalledDate);
            }
            if (result.IsSuccess)
            {
                result += newAsset.InstallAsset();
            }
            return result;
        }

        /// <summary>A copy (as Duplicate makes) is not installed: it has no position and no installed date.</summary>
        public override Result CopyFrom(IComponent source)
        {
            Result result = base.CopyFrom(source);
            InstalledDate = NullDefault.DateTimeDefault;
            Position = NullDefault.IntDefault;
            return result;
        }

        /// <summary>The status, unit type and expiring employee are saved by the key of their code.</summary>
        public override Result Update()
        {
            ResolveCodes();
            return base.Update();
        }

        /// <summary>A simple asset created at an address has its position checked first.</summary>
        protected override Result ValidateForAdd()
        {
            ResolveCodes();
            if (Asset.Address.AddressKey > 1)
            {
                return CheckPosition(NullDefault.IntDefault);
            }
            return Result.Success;
        }

        /// <summary>Looks up the keys of the codes the screens set (an unknown code is saved as none).</summary>
        private void ResolveCodes()
        {
            ResolveCode(serviceStatus);
            ResolveCode(unitType);
            ResolveEmployee(expiredBy);
            ResolveEmployee(Asset.ExpiredBy);
        }

        private static void ResolveEmployee(IEmployee employee)
        {
            employee.EmployeeKey = 0;
            if ((employee.EmployeeID ?? "").Trim().Length > 0)
            {
                employee.Load();
            }
        }

        /// <summary>Applies the position rules; the asset with key ignoredKey does not take up a position.</summary>
        private Result CheckPosition(int ignoredKey)
        {
            bool required = false;
            Result result = IsPositionRequired(Asset.Address, ref required);
            if (!result.IsSuccess)
            {
                return result;
            }
            if (Position == NullDefault.IntDefault)
            {
                if (required)
                {
                    return new Result(this, PositionCodes.NoPositionFound, ResultSeverity.Error, "No position was given.");
                }
                return Result.Success;
            }
            if (Position < 1)
            {
                return new Result(this, PositionCodes.PositionNotValid, ResultSeverity.Error, "The position is not valid.");
            }
            if (Position > MaxPosition)
            {
                return new Result(this, PositionCodes.PositionExceedsMax, ResultSeverity.Error, "The position exceeds the maximum.");
            }
            foreach (AgencyBaseAsset other in LoadAllOfType())
            {
                SimpleAgencyAsset installed = (SimpleAgencyAsset)other;
                if (installed.AssetKey != AssetKey && installed.AssetKey != ignoredKey
                    && installed.Asset.Address.AddressKey == Asset.Address.AddressKey
                    && installed.Position == Position)
                {
                    return new Result(this, PositionCodes.PositionIsOccupied, ResultSeverity.Error, "Another asset is installed at this position.");
                }
            }
            return Result.Success;
        }

        protected override bool IsSameIdentity(AgencyBaseAsset other)
        {
            return string.Equals((other.Asset.ID ?? "").Trim(), (ID ?? "").Trim(), StringComparison.OrdinalIgnoreCase);
        }

        protected override IEnumerable<AgencyBaseAsset> LoadAllOfType()
        {
            return LoadAll(new SimpleAgencyAssetCollection { AssetType = AssetType.AssetType });
        }
    }

    /// <summary>Simple agency assets, filtered by the asset they are subunits of or by their asset type.</summary>
    public class SimpleAgencyAssetCollection : BusinessCollection<SimpleAgencyAsset>, ISimpleAgencyAssetCollection
    {
        public int SubunitOf { get; set; }
        public int AssetType { get; set; }

        IEnumerator<ISimpleAgencyAsset> IEnumerable<ISimpleAgencyAsset>.GetEnumerator()
        {
            foreach (SimpleAgencyAsset item in Items)
            {
                yield return item;
            }
        }
    }
}
