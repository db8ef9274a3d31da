// Plain stand-in for the Appzi feedback widget (a third-party service): the module Header imports.
export function initAppzi(userEmail, role, tenantName, tenantId) {
    window.appziSettings = { userEmail: userEmail, role: role, tenantName: tenantName, tenantId: tenantId };
}
