/*
 * Form data for creating or editing a dashboard carousel panel. It carries an uploaded browser
 * file next to the image URL, and flags for reseller and customer visibility.
 */
using Microsoft.AspNetCore.Components.Forms;
using System;

namespace BaseRazorClassLibrary.ViewModels.Dashboard
{
    public class CarouselPanelUpdateViewModel
    {
        /// <summary>
        /// Nullable, unlike CarouselPanelViewModel.Id, so a panel without an id yet can be
        /// represented.
        /// </summary>
        public Guid? Id { get; set; }
        public string Link { get; set; }
        public string ImageUrl { get; set; }
        public IBrowserFile ImageFile { get; set; }
        public bool ResellerAccess { get; set; }
        public bool CustomerAccess { get; set; }
    }
}
