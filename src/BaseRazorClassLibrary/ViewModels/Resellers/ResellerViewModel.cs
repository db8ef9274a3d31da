/*
 * Reseller form model with company, address and contact fields that data annotations validate
 * using Resources messages, an optional custom domain and the reseller's provider links. Two
 * helpers work over ProviderResellers: one tests for a link to a given provider instance, and one
 * collects the provider instance ids whose link status is Success. AuxilliaryProviderResellers is
 * a separate Guid-keyed map kept out of JSON.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;

namespace BaseRazorClassLibrary.ViewModels.Resellers
{
    public class ResellerViewModel
    {
        public Guid Id { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? CompanyName { get; set; }

        /// <summary>
        /// Country is required and limited to two characters, so a value such as "USA" fails
        /// MaxLength.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyCountryRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(2, ErrorMessageResourceName = nameof(Resources.CompanyCountryMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? Country { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.CompanyAddressRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyAddressMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? AddressLine1 { get; set; }

        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyAddressMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? AddressLine2 { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.CompanyCityRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyCityMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? City { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.CompanyStateRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyStateMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? State { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.CompanyZipRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(30, ErrorMessageResourceName = nameof(Resources.CompanyZipMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? ZipCode { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.FirstNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.FirstNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? FirstName { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.LastNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.LastNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? LastName { get; set; }

        [Required(ErrorMessageResourceName = nameof(Resources.EmailRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.EmailMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [RegularExpression(@"^[a-zA-Z0-9_\.-]+@([a-zA-Z0-9-]+\.)+[a-zA-Z]{2,}$", ErrorMessageResourceName = nameof(Resources.EmailNotValid), ErrorMessageResourceType = typeof(Resources))]
        public string? Email { get; set; }
        
        /// <summary>
        /// Phone must pass both the 30-character limit and PhoneAttribute's format check.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.PhoneRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(30, ErrorMessageResourceName = nameof(Resources.PhoneMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [Phone(ErrorMessageResourceName = nameof(Resources.PhoneNotValid), ErrorMessageResourceType = typeof(Resources))]
        public string? Phone { get; set; }
        
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyInternalIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? InternalIdentifier { get; set; }
        
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.TaxIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string? TaxId { get; set; }
        
        public List<ProviderReseller>? ProviderResellers { get; set; }
        
        public CustomDomainViewModel? CustomDomain { get; set; }

        /// <summary>
        /// Returns false when ProviderResellers is null or has no entry for the id. SingleOrDefault
        /// throws if two entries share that provider instance id, so the list is expected to hold
        /// at most one entry per instance.
        /// </summary>
        public bool HasProviderResellerByProviderInstanceId(Guid providerInstanceId) =>
            ProviderResellers?.SingleOrDefault(x => x.ProviderInstanceId == providerInstanceId) != null;

        /// <summary>
        /// Guid-keyed side map that starts empty and, because of JsonIgnore, is neither written nor
        /// read by System.Text.Json.
        /// </summary>
        [JsonIgnore]
        public Dictionary<Guid, ProviderReseller> AuxilliaryProviderResellers { get; set; } = new();
        
        public IEnumerable<Guid> GetSuccessProviderResellerProvidersInstancesIds()
        {
            // A null or empty ProviderResellers returns an empty sequence before any set is
            // created.
            if (ProviderResellers == null || ProviderResellers.Count == 0)
            {
                return [];
            }

            // The HashSet drops duplicate ids, so two Success links to one instance yield that id
            // once, and the order of the result is not guaranteed.
            var result = new HashSet<Guid>();
            foreach (var providerReseller in ProviderResellers)
            {
                // Null entries and entries with no Status are skipped, so the links (A, Success),
                // (B, null) and (C, any other status) produce only A.
                if (providerReseller != null &&
                    providerReseller.Status != null &&
                    providerReseller.Status.Equals(EntityStatus.Success))
                {
                    result.Add(providerReseller.ProviderInstanceId);
                }
            }

            return result;
        }
    }
}
