/*
 * Names a customer association, with an optional reseller id.
 */
using System;

namespace BaseRazorClassLibrary.ViewModels.Customers
{
    public class CustomerAssociationViewModel
    {
        public Guid? ResellerId { get; set; }
        public string Name { get; set; }
    }
}
