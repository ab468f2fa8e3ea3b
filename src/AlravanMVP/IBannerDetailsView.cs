/*
 * Declares the state a banner details view shares with its presenter, which on a first load calls
 * ClearVariables and then fills dtPageMaster with the site's page list.
 */
using System.Data;
using MVPClassLib.Views;

namespace AlravanMVP.View
{
    public interface IBannerDetailsView : IView
    {
        bool Activate { get; set; }
        int BannerID { get; set; }
        string BannerImage { get; set; }
        int WebsitePageMasterId { get; set; }
        DataSet dsBanner { get; set; }
        DataSet dsBannerMaster { get; set; }
        DataTable dtPageMaster { get; set; }
        string BannerTooltip { get; set; }
        string BackgroundImage { get; set; }
        int ProductId { get; set; }
        void ClearVariables();
    }
}
