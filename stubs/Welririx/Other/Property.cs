// Stand-in for the platform: the property (land) records assets are installed at: addresses and parcels.
using System.Collections.Generic;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Property
{
    /// <summary>A street address. Key 1 is the platform's "no address" row: an asset whose AddressKey is 1 or less is not installed.</summary>
    public interface IAddress : IComponent
    {
        int AddressKey { get; set; }
        /// <summary>Writes the one-line display text of the address into text.</summary>
        Result AsString(ref string text);
    }

    public class Address : BusinessComponent, IAddress
    {
        protected override string KeyProperty { get { return "AddressKey"; } }

        public int AddressKey { get; set; }
        public string HouseNumber { get; set; } = NullDefault.StringDefault;
        public string StreetName { get; set; } = NullDefault.StringDefault;
        public string City { get; set; } = NullDefault.StringDefault;

        public Result AsString(ref string text)
        {
            var parts = new List<string>();
            string street = ((HouseNumber ?? "").Trim() + " " + (StreetName ?? "").Trim()).Trim();
            if (street.Length > 0) parts.Add(street);
            if (!string.IsNullOrEmpty(City?.Trim())) parts.Add(City.Trim());
            text = string.Join(", ", parts);
            return Result.Success;
        }
    }

    /// <summary>A land parcel, referred to by the location fields of assets.</summary>
    public interface IParcel : IComponent
    {
        int ParcelKey { get; set; }
        string ParcelID { get; }
    }

    public class Parcel : BusinessComponent, IParcel
    {
        protected override string KeyProperty { get { return "ParcelKey"; } }

        public int ParcelKey { get; set; }
        public string ParcelID { get; set; } = NullDefault.StringDefault;
        public string Description { get; set; } = NullDefault.StringDefault;
    }
}
