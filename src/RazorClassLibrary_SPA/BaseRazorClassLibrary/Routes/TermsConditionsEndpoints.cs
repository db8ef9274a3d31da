/*
 * Holds the terms-and-conditions routes. The active and pending constants spell out the same
 * /v1/terms-conditions prefix as Base, and TermsAcceptance appends {termsConditionId}/acceptance
 * to Base.
 */
namespace BaseRazorClassLibrary.Routes;

public static class TermsConditionsEndpoints
{
    public const string Base = "/v1/terms-conditions";
    public const string ActiveTermsConditions = "/v1/terms-conditions/active";
    public const string PendingTermsConditions = "/v1/terms-conditions/pending";
    
    public static string TermsAcceptance(Guid termsConditionId)
        => $"{Base}/{termsConditionId}/acceptance";
}
