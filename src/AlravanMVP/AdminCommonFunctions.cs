using System.Data;
using MVPClassLib.DataAccess;

namespace AlravanMVP.General
{
    public class AdminCommonFunctions
    {
        private const string BannerColumns = "SELECT BannerID AS \"BannerID\", BannerImage1 AS \"BannerImage1\", IsActive AS \"IsActive\" FROM BannerMaster ";
        private readonly DataAccess da;

        public AdminCommonFunctions(DataAccess da)
        {
            this.da = da;
        }

        /// <summary>
        /// The page's banners in display order.
        /// </summary>
        public DataTable GetBannerMaster(int pageId)
        {
            return da.GetDataSet(BannerColumns + "WHERE WebsitePageMasterId = @p0 ORDER BY DisplayOrder", pageId).Tables[0];
        }

        /// <summary>
        /// Tables[0] holds the page's categories. Only a page that has categories gets a second
        /// table, its banners, so more than one table means the page has categories.
        /// </summary>
        public DataSet GetCategoryMaster(int pageId)
        {
            DataSet ds = da.GetDataSet("SELECT Category AS \"Category\", ProductId AS \"ProductId\" FROM CategoryMaster WHERE WebsitePageMasterId = @p0 ORDER BY Category", pageId);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataTable banners = GetBannerMaster(pageId).Copy();
                banners.TableName = "Banners";
                ds.Tables.Add(banners);
            }
            return ds;
        }

        /// <summary>
        /// Tables[0] holds the category's banners on the page, in display order.
        /// </summary>
        public DataSet GetCategoryBanners(int productId, int pageId)
        {
            return da.GetDataSet(BannerColumns + "WHERE ProductId = @p0 AND WebsitePageMasterId = @p1 ORDER BY DisplayOrder", productId, pageId);
        }

        public DataTable GetBannerMasterbyProduct(int pageId, int productId)
        {
            return GetCategoryBanners(productId, pageId).Tables[0];
        }

        public void DeleteBannerBYID(int bannerId)
        {
            da.ExecuteNonQuery("DELETE FROM BannerMaster WHERE BannerID = @p0", bannerId);
        }

        /// <summary>
        /// Moves the banner within its category: -1 up, 1 down.
        /// </summary>
        public void ChangeOrder(int bannerId, int direction, int productId)
        {
            SwapWithNeighbour(bannerId, direction, "ProductId", productId);
        }

        /// <summary>
        /// Moves the banner within its page: -1 up, 1 down.
        /// </summary>
        public void ChangeOrderWithPageMasterID(int bannerId, int direction, int pageId)
        {
            SwapWithNeighbour(bannerId, direction, "WebsitePageMasterId", pageId);
        }

        /// <summary>
        /// Swaps the banner's DisplayOrder with that of the nearest banner in the given direction
        /// among those whose scope column holds scopeId. At an end there is no neighbour and nothing
        /// changes.
        /// </summary>
        private void SwapWithNeighbour(int bannerId, int direction, string scopeColumn, int scopeId)
        {
            da.ExecuteNonQuery(
                "WITH b AS (SELECT BannerID, DisplayOrder FROM BannerMaster WHERE BannerID = @p0), " +
                "n AS (SELECT m.BannerID, m.DisplayOrder FROM BannerMaster m, b WHERE m." + scopeColumn + " = @p2 " +
                "AND (m.DisplayOrder - b.DisplayOrder) * @p1 > 0 ORDER BY m.DisplayOrder * @p1 LIMIT 1) " +
                "UPDATE BannerMaster SET DisplayOrder = CASE WHEN BannerMaster.BannerID = b.BannerID THEN n.DisplayOrder ELSE b.DisplayOrder END " +
                "FROM b, n WHERE BannerMaster.BannerID IN (b.BannerID, n.BannerID)",
                bannerId, direction, scopeId);
        }
    }
}
