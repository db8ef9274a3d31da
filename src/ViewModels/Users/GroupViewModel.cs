/*
 * Holds a group's id and an optional name.
 */
using Microsoft.Extensions.Options;
namespace BaseRazorClassLibrary.ViewModels.Users
{
    public class GroupViewModel
    {
        public Guid Id { get; set; }
        public string? Name { get; set; }
    }
}
