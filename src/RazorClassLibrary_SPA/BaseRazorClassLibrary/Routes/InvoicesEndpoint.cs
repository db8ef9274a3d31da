/*
 * Builds invoice API routes; per-invoice paths go through the private InvoiceById, so
 * InvoiceLineItemsFile(g) gives /v1/Invoices/g/lineitems-file.
 */
namespace BaseRazorClassLibrary.Routes;

public static class InvoicesEndpoint
{
    public const string Base = "/v1/Invoices";

    public static string InvoiceLineItemsFile(Guid invoiceId)
        => InvoiceById(invoiceId) + $"/lineitems-file";

    public static string GetInvoices()
        => Base;

    private static string InvoiceById(Guid invoiceId)
        => $"{Base}/{invoiceId}";
}
