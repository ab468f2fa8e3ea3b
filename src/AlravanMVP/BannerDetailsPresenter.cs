using AlravanMVP.View;
using MVPClassLib.DataAccess;

namespace AlravanMVP.Presenters
{
    public class BannerDetailsPresenter
    {
        /// <summary>
        /// On a first load the view's state is cleared and its page list filled: "-Select-" with id
        /// 0, then the site's pages, so that picking any real page changes the selection.
        /// </summary>
        public BannerDetailsPresenter(IBannerDetailsView view, DataAccess da, bool isFirstLoad)
        {
            if (isFirstLoad)
            {
                view.ClearVariables();
                view.dtPageMaster = da.GetDataSet("SELECT 0 AS \"WebsitePageMasterId\", '-Select-' AS \"Page\" UNION ALL SELECT WebsitePageMasterId, Page FROM WebsitePageMaster ORDER BY 1").Tables[0];
            }
        }
    }
}
