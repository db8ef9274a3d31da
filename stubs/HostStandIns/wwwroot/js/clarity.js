// Plain stand-in for Microsoft Clarity analytics (a third-party service): the module Header imports.
export function setClarityUser(userEmail, role, tenantName, tenantId) {
    window.clarityUser = { userEmail: userEmail, role: role, tenantName: tenantName, tenantId: tenantId };
}
