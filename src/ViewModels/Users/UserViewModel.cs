/*
 * Holds a user for editing, with name and email rules checked by data annotations, a role and a
 * group list.
 */
using BaseRazorClassLibrary.Enumerations;
using BaseRazorClassLibrary.Shared.ResourceFiles;
using System.ComponentModel.DataAnnotations;

namespace BaseRazorClassLibrary.ViewModels.Users
{
    public class UserViewModel
    {
        public Guid Id { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.FirstNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.FirstNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string FirstName { get; set; }
        [Required(ErrorMessageResourceName = nameof(Resources.LastNameRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.LastNameMaxLength), ErrorMessageResourceType = typeof(Resources))]
        public string LastName { get; set; }

        /// <summary>
        /// Computed on each read and never stored. Concatenating null gives an empty string, so
        /// FirstName "A" and LastName "B" give "A B", while a null FirstName gives " B".
        /// </summary>
        public string FullName
        {
            get
            {
                return FirstName + " " + LastName;
            }
        }

        /// <summary>
        /// The pattern accepts letters, digits, underscore, dot or hyphen before the @. After it,
        /// there must be one or more labels of letters, digits or hyphens, each ending in a dot,
        /// then a final part of at least two letters. Other characters before the @, such as +,
        /// fail.
        /// </summary>
        [Required(ErrorMessageResourceName = nameof(Resources.EmailRequired), ErrorMessageResourceType = typeof(Resources))]
        [MaxLength(255, ErrorMessageResourceName = nameof(Resources.EmailMaxLength), ErrorMessageResourceType = typeof(Resources))]
        [RegularExpression(@"^[a-zA-Z0-9_\.-]+@([a-zA-Z0-9-]+\.)+[a-zA-Z]{2,}$", ErrorMessageResourceName = nameof(Resources.EmailNotValid), ErrorMessageResourceType = typeof(Resources))]
        public string Email { get; set; }

        public UserRole Role { get; set; }

        /// <summary>
        /// Starts empty, so a new user has no groups rather than a null list.
        /// </summary>
        public IList<GroupViewModel> Groups { get; set; } = new List<GroupViewModel>();
    }
}
