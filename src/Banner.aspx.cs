/*
 * Admin page for listing, reordering and deleting banners, shown either for a whole website page
 * or for one category of that page. The page drop-down picks the page; if that page has
 * categories, the category drop-down is filled and enabled, and from then on its Enabled flag
 * decides which list every later action refills: the category's list when enabled, the page's list
 * otherwise. Grid refreshes go through AdminCommonFunctions and then ShowUpDown, which hides the
 * move buttons that would leave the list. The IBannerDetailsView properties keep their values in
 * ViewState or StateManager, or read them live from the two drop-downs.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using MVPClassLib.General;
using MVPClassLib.DataAccess;
using MVPClassLib.Views;
using AlravanMVP.View;
using AlravanMVP.General;
using AlravanMVP.Presenters;

/// <summary>
/// Acts as the view for BannerDetailsPresenter and answers the toolbar's IButtonEvents calls.
/// </summary>
public class Admin_Banner : System.Web.UI.Page, IRequiresSessionState, IBannerDetailsView, IView, IButtonEvents
{
    protected Label lblPageType;
    protected DropDownList ddlPageType;
    protected Label lblCategory;
    protected DropDownList ddlCategory;
    protected Label lblnorecord;
    protected GridView GrdBanner;

    private Message ErrMsg = new Message();
    /// <summary>
    /// Database helper used by every grid load, delete and reorder; it gets its own DataAccess,
    /// separate from the presenter's.
    /// </summary>
    AdminCommonFunctions AdObjComm = new AdminCommonFunctions(new DataAccess("DBServer", "DBCredential"));
    private BannerDetailsPresenter _BDP;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        // With no admin name in session, Redirect with true ends the response here, so neither the
        // presenter nor any data access runs for that request.
        if (this.Session["AdminUserName"] == null)
        {
            Response.Redirect("~/AdminLogin.aspx", true);
        }
        // The presenter is built on every request, before the first-load binding below, and is
        // told whether this is a first load.
        this._BDP = new BannerDetailsPresenter(this, new DataAccess("DBServer", "DBCredential"), !IsPostBack);
        if (!IsPostBack)
        {
           
            FillPageMaster();
            // Page mode is the starting state; because WebControl.Enabled is kept in view state,
            // the flag carries across postbacks and serves as the mode switch.
            ddlCategory.Enabled = false;
            Label lblHeader = Master.FindControl("lblPageHEading").FindControl("lblPageHEading") as Label;
            lblHeader.Text = "Banner Master";
        }
        
    }
    private void FillPageMaster()
    {
        // Reading dtPageMaster never yields null: it falls back to an empty table, which leaves
        // the drop-down empty.
        ddlPageType.DataSource = dtPageMaster;
        
        ddlPageType.DataTextField = "Page";
        ddlPageType.DataValueField = "WebsitePageMasterId";
        ddlPageType.DataBind();
    }
    protected void ddlPageType_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // Each read of dsBanner runs GetCategoryMaster again, so this handler queries twice; more
        // than one returned table means the page has categories, and only the first table is
        // bound.
        if (dsBanner.Tables.Count > 1)
        {

            ddlCategory.DataSource = dsBanner.Tables[0];
            ddlCategory.DataTextField = "Category";
            ddlCategory.DataValueField = "ProductId";

            ddlCategory.DataBind();
            // The placeholder has value 0, so choosing it sends category 0 to the later queries.
            ddlCategory.Items.Insert(0, new ListItem("-Select-", "0"));
            ddlCategory.Enabled = true;
            // Nothing is listed until a category is chosen.
            GrdBanner.Visible = false;

        }
        else
        {
            // Emptied, so that ProductId reads -1 on a page without categories.
            ddlCategory.Items.Clear();
            DataTable dt = AdObjComm.GetBannerMaster(WebsitePageMasterId);
            if (dt.Rows.Count > 0)
            {
                lblnorecord.Visible = false;
                GrdBanner.Visible = true;
                GrdBanner.DataSource = dt;
                GrdBanner.DataBind();
                ShowUpDown();
                ddlCategory.Enabled = false;

                
            }
            else
            {

                GrdBanner.Visible = false;
                lblnorecord.Visible = true;
                
            }

        }
    }

    private void FillGrid()
    {
        // A disabled category list picks the first branch, which loads with ProductId and returns;
        // in both branches the category list is left disabled when rows are found.
        if (ddlCategory.Enabled == false)
        {
            DataTable dt = AdObjComm.GetBannerMaster(ProductId);
            if (dt.Rows.Count > 0)
            {
                lblnorecord.Visible = false;
                GrdBanner.Visible = true;
                GrdBanner.DataSource = dt;
                GrdBanner.DataBind();
                ShowUpDown();
                ddlCategory.Enabled = false;


            }
            else
            {
                GrdBanner.Visible = false;
                lblnorecord.Visible = true;

            }
            return;
        }
       

        DataTable dt2 = AdObjComm.GetBannerMaster(WebsitePageMasterId);
        if (dt2.Rows.Count > 0)
        {
            lblnorecord.Visible = false;
            GrdBanner.Visible = true;
            GrdBanner.DataSource = dt2;
            GrdBanner.DataBind();
            ShowUpDown();
            ddlCategory.Enabled = false;


        }
        else
        {
            GrdBanner.Visible = false;
            lblnorecord.Visible = true;

        }
    }
    private void ShowUpDown()
    {
        // GridView.Rows holds only the current page's rows, so the up button is hidden on the
        // first row of each grid page and the down button on its last; with a single row both are
        // hidden on that row.
        if (GrdBanner.Rows.Count > 0)
        {
            GridViewRow grdViewRow = GrdBanner.Rows[0];
            Button btnUp = (Button)grdViewRow.FindControl("btnup");
            btnUp.Visible = false;


            GridViewRow grdLastRow = GrdBanner.Rows[GrdBanner.Rows.Count - 1];
            Button btnDown = (Button)grdLastRow.FindControl("btndown");
            btnDown.Visible = false;
        }
    }

   
       

    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {


        // Reading dsBannerMaster queries GetCategoryBanners with the category and page values, and
        // the first table's default view is bound.
        DataView dvBannerMaster = dsBannerMaster.Tables[0].DefaultView;


        if (dvBannerMaster.Count > 0)
        {
            GrdBanner.DataSource = dvBannerMaster;
            GrdBanner.DataBind();
            ShowUpDown();
            lblnorecord.Visible = false;
            GrdBanner.Visible = true;
        }
        else
        {
            lblnorecord.Visible = true;
            GrdBanner.Visible = false;

        }
    }
    protected void DeleteBannerById(object sender, System.Web.UI.ImageClickEventArgs e)
    {
        // An enabled category list means category mode, so the list is refilled for the chosen
        // category.
        if (ddlCategory.Enabled == true)
        {
            ImageButton img = (ImageButton)sender;

            // Convert.ToInt32 turns a missing BannerID attribute into 0.
            int BannerId = Convert.ToInt32(img.Attributes["BannerID"]);
            AdObjComm.DeleteBannerBYID(BannerId);
            FillOrderGridByProductIDGrid();
            return;
        }


        ImageButton img2 = (ImageButton)sender;

        int BannerId2 = Convert.ToInt32(img2.Attributes["BannerID"]);
        AdObjComm.DeleteBannerBYID(BannerId2);
        FillOrderdGrid();
    }


    protected void ChangeOrder(object sender, EventArgs e)
    {
        if (ddlCategory.Enabled == true)
        {
            Button btn = (Button)sender;
            int BannerId = Convert.ToInt32(btn.Attributes["BannerID"]);
            // The button's CommandArgument holds the move direction as an integer, passed straight
            // to the data layer.
            int upOrdownDirection = Convert.ToInt32(btn.CommandArgument);


            // In category mode the reorder is scoped by ProductId; below, it is scoped by the page
            // value parsed from the page drop-down.
            AdObjComm.ChangeOrder(BannerId, upOrdownDirection, ProductId);

            FillOrderGridByProductIDGrid();
            return;
        }


        Button btn2 = (Button)sender;
        int BannerId2 = Convert.ToInt32(btn2.Attributes["BannerID"]);
        int upOrdownDirection2 = Convert.ToInt32(btn2.CommandArgument);



        AdObjComm.ChangeOrderWithPageMasterID(BannerId2, upOrdownDirection2, Util.String2Int(ddlPageType.SelectedItem.Value));

        FillOrderdGrid();
        return;
    }

    /// <summary>
    /// Shows the grid's new page, refilled from the list the admin is in: the category's in
    /// category mode, the page's otherwise.
    /// </summary>
    protected void GrdBanner_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        GrdBanner.PageIndex = e.NewPageIndex;
        if (ddlCategory.Enabled == true)
        {
            FillOrderGridByProductIDGrid();
            return;
        }
        FillOrderdGrid();
    }

    private void FillOrderGridByProductIDGrid()
    {
        // Filters by both page and category; unlike FillOrderdGrid it does not touch the category
        // list's Enabled flag, so category mode is kept.
        DataTable dt = AdObjComm.GetBannerMasterbyProduct(WebsitePageMasterId, ProductId);
        if (dt.Rows.Count > 0)
        {

            lblnorecord.Visible = false;
            GrdBanner.Visible = true;
            GrdBanner.DataSource = dt;
            GrdBanner.DataBind();
            ShowUpDown();

        }
        else
        {

            GrdBanner.Visible = false;
            lblnorecord.Visible = true;
        }
    }

    private void FillOrderdGrid()
    {
        DataTable dt2 = AdObjComm.GetBannerMaster(WebsitePageMasterId);
        if (dt2.Rows.Count > 0)
        {
            lblnorecord.Visible = false;
            GrdBanner.Visible = true;
            GrdBanner.DataSource = dt2;
            GrdBanner.DataBind();
            ShowUpDown();
            // Page mode is set again only when rows were found; an empty result leaves the flag as
            // it was.
            ddlCategory.Enabled = false;


        }
        else
        {
            GrdBanner.Visible = false;
            lblnorecord.Visible = true;

        }

    }

    protected void UpdateBannerDetails(object sender, System.EventArgs e)
    {
        ImageButton imgbtn = (ImageButton)sender;

        int BannerId = Convert.ToInt32(imgbtn.Attributes["BannerID"].ToString());

        // The edit page gets the current page and category ids, so ProdID is -1 when the category
        // list is empty.
        Response.Redirect("AddBanner.aspx?BannerID=" + BannerId + "&WebPageID=" + WebsitePageMasterId + "&ProdID=" + ProductId);

    }
    #region IButtonEvents

    public bool AddButtonClicked()
    {
        // Zero for the banner, page and product ids.
        Response.Redirect("AddBanner.aspx?BannerID=" + 0 + "&WebPageID=" + 0 + "&ProdID=" + 0);
        return true;
    }
    /// <summary>
    /// Edit, delete and save do no work here and report success.
    /// </summary>
    public bool EditButtonClicked()
    {
        return true;
    }

    public bool DeleteButtonClicked()
    {
        return true;
    }

    public bool SaveButtonClicked()
    {
        return true;
    }

    public bool CancelButtonClicked()
    {

        Response.Redirect("~/Admin/Default.aspx");
        return true;
    }

    #endregion


    #region IBannerDetailsView Members

    public bool Activate
    {
        get
        {
            if (ViewState["Activate"] == null)
            {
                ViewState["Activate"] = true;
            }
            // A true default is stored on first read, and the boxed bool is read back by its
            // string form through String2Bool.
            return Util.String2Bool(ViewState["Activate"].ToString());
        }
        set
        {
            ViewState["Activate"] = value;
        }
    }

    public int BannerID
    {
        get
        {
            if (ViewState["BannerID"] == null)
            {
                // -1 stands for no banner until one is set; the getter relies on only ints being
                // stored under this key.
                ViewState["BannerID"] = -1;
            }
            return (int)ViewState["BannerID"];
        }
        set
        {
            ViewState["BannerID"] = value;
        }
    }

    public string BannerImage
    {
        get
        {
            if (ViewState["BannerImage"] == null)
            {
                ViewState["BannerImage"] = "";
            }
            return ViewState["BannerImage"].ToString();
        }
        set
        {
            ViewState["BannerImage"] = value;
        }
    }




    public int WebsitePageMasterId
    {
        get
        {
            // -1 when the page drop-down has no selection, for example before it is bound.
            if (ddlPageType.SelectedIndex < 0)
            {
                return -1;
            }
            return Util.String2Int(ddlPageType.SelectedItem.Value);
        }
        set
        {
            // Rewrites the Value of whichever item is currently selected rather than selecting a
            // different item.
            ddlPageType.SelectedItem.Value = value.ToString();
        }
    }

    public DataSet dsBanner
    {
        get
        {
            // The getter queries anew and overwrites the stored copy on every read, so what the
            // setter saved is never what a later read returns.
            StateManager.SaveState("dsBanner", AdObjComm.GetCategoryMaster(WebsitePageMasterId));
          return StateManager.GetState<DataSet>("dsBanner");
          

        }
        set
        {
            StateManager.SaveState("dsBanner", value);
        }
    }


    public DataSet dsBannerMaster
    {
        get
        {

            // Like dsBanner, each read queries again; the values are parsed from both drop-downs'
            // selected items directly.
            StateManager.SaveState("dsBannerMaster", AdObjComm.GetCategoryBanners(Util.String2Int(ddlCategory.SelectedItem.Value), Util.String2Int(ddlPageType.SelectedItem.Value)));
            return StateManager.GetState<DataSet>("dsBannerMaster");
        }
        set
        {
            StateManager.SaveState("dsBannerMaster", value);
        }
    }

    public DataTable dtPageMaster
    {
        get
        {
            // Stores an empty table once so later reads and binding get a table, not null.
            if (StateManager.Exist("dtPageMaster") == false)
            {
                StateManager.SaveState("dtPageMaster", new DataTable());
            }
            return StateManager.GetState<DataTable>("dtPageMaster");
        }
        set
        {
            StateManager.SaveState("dtPageMaster", value);
        }
    }

    public string BannerTooltip
    {
        get
        {
            if (ViewState["BannerToolTip"] == null)
            {
                ViewState["BannerToolTip"] = "";
            }
            return ViewState["BannerToolTip"].ToString();
        }
        set
        {
            ViewState["BannerToolTip"] = value;
        }
    }

    public string BackgroundImage
    {
        get
        {
            if (ViewState["BackgroundImage"] == null)
            {
                ViewState["BackgroundImage"] = "";
            }
            return ViewState["BackgroundImage"].ToString();
        }
        set
        {
            ViewState["BackgroundImage"] = value;
        }
    }

    public int ProductId
    {
        get
        {
            // -1 when the category list is empty, as after the page change handler clears it for a
            // page with no categories.
            if (ddlCategory.SelectedIndex < 0)
            {
                return -1;
            }
            return Util.String2Int(ddlCategory.SelectedItem.Value);
        }
        set
        {
            // Changes the selected item's Value, not which item is selected.
            ddlCategory.SelectedItem.Value = value.ToString();
        }
    }



    /// <summary>
    /// Drops the three StateManager entries; afterwards dtPageMaster reads as a new empty table and
    /// the two data sets are fetched again on their next read.
    /// </summary>
    public void ClearVariables()
    {
        StateManager.RemoveState("dsBanner");
        StateManager.RemoveState("dsBannerMaster");

        StateManager.RemoveState("dtPageMaster");
    }


    #endregion


    #region IView Members

    /// <summary>
    /// Always 0 for this page.
    /// </summary>
    public int KeyId
    {
        get { return 0; }
    }

    public Message errorMessage
    {
        get
        {
            return ErrMsg;
        }
        set
        {
            ErrMsg = value;
        }
    }

    public bool validateUI()
    {
        return true;
    }
    public int UserId
    {
        get
        {
            // Read from and written to CurrentUser, not kept on the page.
            return CurrentUser.LoggedInUserId;
        }
        set
        {
            CurrentUser.LoggedInUserId = value;
        }
    }
    #endregion
}
