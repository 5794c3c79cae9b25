/*
 * Specializes the generic GridComponent base for GlassFittingPriceView and GlassFittingPrice,
 * adding only an empty constructor.
 */
using WebApp.Support.Components.Base;
using Data.Models;
using WebApp.Localization.Di;
using Data.Views;

namespace WebApp.Components.Price
{
    public partial class GlassFittingPrices : GridComponent<GlassFittingPriceView, GlassFittingPrice>
    {
        /// <summary>
        /// The empty body means construction does nothing beyond the implicit base constructor
        /// call.
        /// </summary>
        public GlassFittingPrices()
        {

        }
    }
}
