/*
 * Immutable record bundling an image's name, base64 data URI, browser file and content type.
 */
using Microsoft.AspNetCore.Components.Forms;

namespace BaseRazorClassLibrary.Models
{
    public record ImageFile(string Name, string Base64Uri, IBrowserFile File, string ContentType);
}
