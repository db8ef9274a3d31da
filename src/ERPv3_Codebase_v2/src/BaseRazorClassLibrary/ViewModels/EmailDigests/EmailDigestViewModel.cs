/*
 * Email digest settings for an optional reseller: digest type, active flag, subject, recipients,
 * recurrence and digest-specific settings. Validation messages come from Resources.
 */
using System;
using System.ComponentModel.DataAnnotations;
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Shared.ResourceFiles;

namespace BaseRazorClassLibrary.ViewModels.EmailDigests
{
    public class EmailDigestViewModel
    {
        public Guid? ResellerId { get; set; }
        public EmailDigestType DigestType { get; set; }
        public bool IsActive { get; set; }

        /// <summary>
        /// The subject must be non-empty and at most 255 characters.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.SubjectRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.SubjectRequiredMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string Subject { get; set; }
        /// <summary>
        /// Recipients are kept in a single string, and validation checks only that it is present.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.RecipientsRequired), ErrorMessageResourceType = typeof(Resources))]
        public string Recipients { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.RecurrencyRequired), ErrorMessageResourceType = typeof(Resources))]
        public DigestRecurrency Recurrency { get; set; }
        /// <summary>
        /// Holds settings tied to the digest type; this model does not mark it for nested
        /// validation.
        /// </summary>
        public EmailDigestSpecificSettingsViewModel SpecificSettings { get; set; }
    }
}
