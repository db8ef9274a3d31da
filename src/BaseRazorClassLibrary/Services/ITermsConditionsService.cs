/*
 * Manages terms and conditions: uploading a new file from the browser, reading the active and
 * pending versions, and accepting one by its id.
 */
using Microsoft.AspNetCore.Components.Forms;
using System.Net.Http;
using BaseRazorClassLibrary.ViewModels.TermsConditions;

namespace BaseRazorClassLibrary.Services;

public interface ITermsConditionsService
{
    /// <summary>
    /// Takes the IBrowserFile from a Blazor file input and returns the raw response for the caller
    /// to check.
    /// </summary>
    Task<HttpResponseMessage> UpdateTermsAndConditionsFile(IBrowserFile termsConditionsFile, CancellationToken cancellationToken);

    Task<TermsConditionsViewModel> GetActiveTermsConditions(CancellationToken cancellationToken);

    Task<TermsConditionsViewModel> GetPendingTermsConditions(CancellationToken cancellationToken);

    Task<HttpResponseMessage> AcceptTermsConditions(Guid termsConditionsId, CancellationToken cancellationToken);
}
