/*
 * Holds one margin, a list of offer types and a list of per-item price margins for a relationship.
 * All three properties carry JsonIgnore, so Newtonsoft serialization of this model yields an empty
 * object.
 */
using System.Collections.Generic;

using BaseRazorClassLibrary.Models;
using BaseRazorClassLibrary.Enumerations;

using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;

namespace BaseRazorClassLibrary.ViewModels.Customers
{
    public class RelationshipMarginsViewModel
    {
        /// <summary>
        /// ValidateComplexType makes form validation descend into the nested PriceMargin's own
        /// attributes instead of only checking the reference.
        /// </summary>
        [ValidateComplexType]
        [JsonIgnore]
        public PriceMargin Margin { get; set; } = new PriceMargin(null);
        [JsonIgnore]
        public List<OfferType> OfferTypes { get; set; } = new List<OfferType>();
        /// <summary>
        /// With ValidateComplexType, every element of the list is validated too.
        /// </summary>
        [ValidateComplexType]
        [JsonIgnore]
        public List<PriceMargin> PriceMargins { get; set; } = new List<PriceMargin>();
    }
}
