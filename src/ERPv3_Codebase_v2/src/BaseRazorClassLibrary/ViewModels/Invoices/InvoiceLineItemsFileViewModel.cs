/*
 * Describes an invoice's line-item file through a status string, location and format. It also
 * builds the CSV file name for an invoice type and date.
 */
using System;

namespace BaseRazorClassLibrary.ViewModels.Invoices
{
    public class InvoiceLineItemsFileViewModel
    {
        public string Status { get; set; }
        public string Location { get; set; }
        public string FileFormat { get; set; }

        /// <summary>
        /// Returns the invoice type in lowercase, an underscore, the date as MM-dd-yyyy, and
        /// ".csv"; an invoice type of "Monthly" gives "monthly_" followed by that date. Throws
        /// ArgumentException for a null, empty or whitespace type.
        /// </summary>
        public static string GetFileName(string invoiceType, DateTime invoiceDate)
        {
            if (string.IsNullOrWhiteSpace(invoiceType))
            {
                throw new ArgumentException("The invoice type must be set in order to get an invoice line item file name");
            }

            return string.Format("{0}_{1}.csv", invoiceType.ToLowerInvariant(), invoiceDate.ToString("MM-dd-yyyy"));
        }
    }
}
