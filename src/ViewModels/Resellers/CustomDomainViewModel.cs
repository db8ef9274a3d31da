/*
 * Holds a custom domain and its status for a form. The domain must be filled in, and its error
 * text comes from the shared resource file.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.Resellers
{
    public class CustomDomainViewModel
    {
        /// <summary>
        /// RequiredAttribute by default rejects null, empty and whitespace-only strings.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.CustomDomainRequired), ErrorMessageResourceType = typeof(Resources))]
        public string CustomDomain { get; set; }
        public CustomDomainStatus Status { get; set; }
    }
}
