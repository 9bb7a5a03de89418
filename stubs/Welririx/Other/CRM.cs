// Stand-in for the platform: the service request, from which an inspection can be created.
using Welririx.AssetManagement;
using Welririx.Core;

namespace Welririx.CRM
{
    /// <summary>A customer service request about an asset.</summary>
    public interface IServiceRequest : IComponent
    {
        IAsset Asset { get; }
    }
}
