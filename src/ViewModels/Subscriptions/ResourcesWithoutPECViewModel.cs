/*
 * Holds the name of a resource and the name of its resource group.
 */
namespace BaseRazorClassLibrary.ViewModels.Subscriptions
{
    public class ResourcesWithoutPECViewModel
    {
        public string ResourceName { get; set; }
        public string ResourceGroupName { get; set; }
    }
}
