/*
 * Invoice summary whose helper methods turn the line-item file's free-text status into UI
 * decisions. Each method compares the status case-insensitively with FileStatus names, and treats
 * a missing file or missing status as no match. The download, generate and in-progress checks
 * cover separate states.
 */
using System;
using System.Linq;

using BaseRazorClassLibrary.Enumerations;

namespace BaseRazorClassLibrary.ViewModels.Invoices
{
    public class InvoiceViewModel
    {
        public Guid Id { get; set; }
        public Guid ProviderInstanceId { get; set; }
        public string ProviderInstanceName { get; set; }
        public string Currency { get; set; }
        public decimal Subtotal { get; set; }
        public string Type { get; set; }
        public DateTime InvoiceDate { get; set; }
        public string InvoiceProviderId { get; set; }
        public InvoiceLineItemsFileViewModel InvoiceLineItemsFile { get; set; }
        public InvoiceStatus Status { get; set; }

        /// <summary>
        /// True only for an Available status; "available" also matches because the comparison
        /// ignores case.
        /// </summary>
        public bool CanInvoiceLineItemsFileBeDownloaded()
        {
            return this.InvoiceLineItemsFile != null
                && this.InvoiceLineItemsFile.Status != null
                && this.InvoiceLineItemsFile.Status.Equals(FileStatus.Available.Name, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Allows generation when no file exists yet or the previous attempt failed. An existing
        /// file with a null status returns false.
        /// </summary>
        public bool CanGenerateInvoiceLineItemsFile()
        {
            return this.InvoiceLineItemsFile == null
                || (this.InvoiceLineItemsFile.Status != null
                && this.InvoiceLineItemsFile.Status.Equals(FileStatus.Failed.Name, StringComparison.InvariantCultureIgnoreCase));
        }

        public bool IsFileInQueuedOrProcessingStatus()
        {
            return this.InvoiceLineItemsFile != null
                && this.InvoiceLineItemsFile.Status != null
                && (this.InvoiceLineItemsFile.Status.Equals(FileStatus.Queued.Name, StringComparison.InvariantCultureIgnoreCase)
                || this.InvoiceLineItemsFile.Status.Equals(FileStatus.Processing.Name, StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Any status that is missing or not among FileStatus.List() falls back to
        /// ReadyToBeGenerated. FromName is called only after the name is confirmed in that list.
        /// </summary>
        public FileStatus GetFileStatus()
        {
            FileStatus result = FileStatus.ReadyToBeGenerated;

            if (this.InvoiceLineItemsFile != null
                 && this.InvoiceLineItemsFile.Status != null
                 && FileStatus.List().Any(x => x.Name.Equals(this.InvoiceLineItemsFile.Status, StringComparison.InvariantCultureIgnoreCase)))
            {
                result = FileStatus.FromName(this.InvoiceLineItemsFile.Status);
            }

            return result;
        }

        public string GetFileFormat()
        {
            return InvoiceLineItemsFile?.FileFormat;
        }
    }
}
