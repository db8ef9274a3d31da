/*
 * Customer form model whose DataAnnotations attributes drive validation. Each rule takes its error
 * message from the Resources class by property name, so a renamed resource key must be renamed
 * here too. Required fails on null and, by default, on empty strings. MaxLength and MinLength
 * check the string's character count. It also tracks, by provider instance id, the customer's
 * records at providers, plus a list of associations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using BaseRazorClassLibrary.Shared.ResourceFiles;

namespace BaseRazorClassLibrary.ViewModels.Customers
{
    public class CustomerViewModel
    {
        public Guid Id { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string CompanyName { get; set; }
        /// <summary>
        /// Required plus MaxLength(2) allows only a one- or two-character value.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyCountryRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(2, ErrorMessageResourceName = nameof(Resources.CompanyCountryMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string Country { get; set; }
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.TaxIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string TaxId { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyAddressRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyAddressMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string AddressLine1 { get; set; }
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyAddressMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string AddressLine2 { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyCityRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyCityMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string City { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyStateRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyStateMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string State { get; set; }
        /// <summary>
        /// DataType only tags the field as a postal code; MaxLength(30) is the length rule here.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.CompanyZipRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(30, ErrorMessageResourceName = nameof(Resources.CompanyZipMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [DataType(DataType.PostalCode, ErrorMessageResourceName = nameof(Resources.CompanyZipNotValid), ErrorMessageResourceType = typeof(Resources))]
        public string Zip { get; set; }
        /// <summary>
        /// Together with MinLength(2) and MaxLength(40) this accepts names of 2 to 40 characters;
        /// "Al" passes, "A" fails.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.FirstNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(40, ErrorMessageResourceName = nameof(Resources.FirstNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [MinLength(2, ErrorMessageResourceName = nameof(Resources.FirstNameMinLength), ErrorMessageResourceType = typeof(Resources))]
        public string FirstName { get; set; }
        [MaxLength(40, ErrorMessageResourceName = nameof(Resources.MiddleNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string MiddleName { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.LastNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(40, ErrorMessageResourceName = nameof(Resources.LastNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [MinLength(2, ErrorMessageResourceName = nameof(Resources.LastNameMinLength), ErrorMessageResourceType = typeof(Resources))]
        public string LastName { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.EmailRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.EmailMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [RegularExpression(@"^[a-zA-Z0-9_\.-]+@([a-zA-Z0-9-]+\.)+[a-zA-Z]{2,}$", ErrorMessageResourceName = nameof(Resources.EmailNotValid), ErrorMessageResourceType = typeof(Resources))]
        public string Email { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.PhoneRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(30, ErrorMessageResourceName = nameof(Resources.PhoneMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [Phone(ErrorMessageResourceName = nameof(Resources.PhoneNotValid), ErrorMessageResourceType = typeof(Resources))]
        public string Phone { get; set; }
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.CompanyInternalIdMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string InternalIdentifier { get; set; }
        public Guid? ResellerId { get; set; }
        /// <summary>
        /// True only when the dictionary exists and holds this provider instance id as a key. The
        /// null check matters because the setter can replace the default empty dictionary with
        /// null.
        /// </summary>
        public bool HasProviderCustomerByProviderInstanceId(Guid providerInstanceId)
        {
            return this.ProviderCustomers != null 
                && this.ProviderCustomers.ContainsKey(providerInstanceId);
        }
        /// <summary>
        /// Keyed by provider instance id, so a customer has at most one provider customer per
        /// instance.
        /// </summary>
        public IDictionary<Guid, ProviderCustomerViewModel> ProviderCustomers { get; set; } = new Dictionary<Guid, ProviderCustomerViewModel>();
        public List<CustomerAssociationViewModel> CustomerAssociations { get; set; } = new List<CustomerAssociationViewModel>();
    }

}
