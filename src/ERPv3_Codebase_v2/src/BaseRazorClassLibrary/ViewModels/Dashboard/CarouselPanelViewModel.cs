/*
 * A stored carousel panel with a link, image URL and reseller and customer visibility flags.
 */
using System;

namespace BaseRazorClassLibrary.ViewModels.Dashboard
{
    public class CarouselPanelViewModel
	{
        public Guid Id { get; set; }
        public string Link { get; set; }
        public string ImageUrl { get; set; }
        public bool ResellerAccess { get; set; }
        public bool CustomerAccess { get; set; }
    }
}
