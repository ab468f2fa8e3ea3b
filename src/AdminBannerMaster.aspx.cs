/*
 * Runs an admin page that lists banner records in a grid, filters them by page-type and category
 * dropdowns, and lets the admin move, update or delete banners. Every request first requires an
 * AdminUserName session value. Each listing comes from Bind.getbannerdetail, is stored in the
 * shared ds field and is shown by GridBindMethod. A move goes ChangeOrder, then changeIndex on the
 * first checked row, then changeRecordCorrect on its neighbour; the Act column of BannerMaster is
 * written directly before the grid is rebound with the current filters.
 */
#region "using"

using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Data.SqlClient;

#endregion

public partial class Admin_Banner : System.Web.UI.Page
{

  #region " Variable Declaration"
      /// <summary>
      /// Holds the banner id read from the selected grid row before it is converted to an int for
      /// the update.
      /// </summary>
      string strInsert;
      /// <summary>
      /// Row index used as the loop counter in changeIndex.
      /// </summary>
      int blk;
      /// <summary>
      /// Created fresh in each handler that needs it; changeRecordCorrect uses it without creating
      /// it, so a caller must set it first.
      /// </summary>
      Bind ClsBan;
      /// <summary>
      /// Shared result of the latest query; every query overwrites it, so it only holds what the
      /// grid shows until the next call.
      /// </summary>
      DataSet ds;
      GridView grd;

#endregion

 #region "Page Load"

   protected void Page_Load(object sender, EventArgs e)
      {
          if (this.Session["AdminUserName"] == null)
          {
              // Passing true ends the response here, so nothing below runs for a request without
              // an admin session.
              Response.Redirect("~/AdminLogin.aspx", true);
          }
      if (!Page.IsPostBack)
      {
          BindDropDown();
          //For Binding all the Banners
          ClsBan = new Bind();
          // Empty page type and category with "0" as the third argument is the unfiltered query
          // used throughout this page.
          ds = ClsBan.getbannerdetail("", "","0");
          GridBindMethod(ds);

         ddlPageType.SelectedIndex = 0;

         // The category whose value is "9" stays listed but cannot be chosen; the null check
         // avoids an exception when that item is absent.
         if (ddlCategory.Items.FindByValue("9") != null)
         {
             ddlCategory.Items.FindByValue("9").Enabled = false;
         }

         ddlCategory.SelectedIndex = 0;

      }
   }

  #endregion 



 #region "BindDropDown()"
    /// <summary>
    /// Loads the master list for the argument 5 into the shared ds field and binds it to nothing
    /// here.
    /// </summary>
    public void BindDropDown()
    {
        Bind Category = new Bind();
        ds = Category.getmatser(5);
     
    }

#endregion


  #region "BindGridMethod()"
    /// <summary>
    /// Uses only the first table of the DataSet and assumes it exists.
    /// </summary>
    public void GridBindMethod(DataSet ds)
    {
        grd = this.GrdBanner;

       // To Bind values to the Grid
       
      if(ds.Tables[0].Rows.Count>0)
      {  
           lblnorecord.Visible = false;
          grd.DataSource = ds.Tables[0] ;
          grd.DataBind();
      }
      else
      {

           // With no rows the label is shown and the grid is rebound without a new source.
           lblnorecord.Visible = true;
           grd.DataBind();
      }
 
 }
   #endregion

   #region "Change the index of recordMethod and the function are called in a diff file"

 
      /// <summary>
      /// Flag 2 moves the checked row up and flag 3 moves it down, matching the CommandArgument
      /// mapping in ChangeOrder.
      /// </summary>
      public  void changeIndex(Int16  flag)
      {
         int count = 0, change;
         //To Check whether the checkbox is checked or not
 
         GridView grd = GrdBanner;
         // Scans every row, but only the first checked one is moved; later checked rows just raise
         // count past 1.
         for (blk = 0; blk <grd.Rows.Count; blk++)
         {
             if (((CheckBox)(grd.Rows[blk].FindControl("CheckBox1"))).Checked)
            {
               count = count + 1;
               change = blk;
               // For a downward move the checkbox is set on row change+1, which this loop reaches
               // next; count is then 2, so that row is not moved again.
               if (count == 1)
               {
                  // Moving the top row up or the bottom row down is refused with a message and no
                  // database change. Example with 5 rows: row 0 with flag 2, or row 4 with flag 3.
                  if(change==0 && flag==2)
                  {
                      lblnorecord.Text = "Invalid Move";
                     return;
                  }
                  else if(change== (grd.Rows.Count-1)&& flag ==3)
                  {
                      lblnorecord.Text = "Invalid Move";
                     return;
                  }

               
               //To Update the Record
                  strInsert = ((Label)(grd.Rows[change].FindControl("lbbannerid"))).Text;

                  // The connection string is read from appSettings rather than connectionStrings.
                  string up = ConfigurationManager.AppSettings["Connection.ConnectionString"];
                  using (SqlConnection cn = new SqlConnection(up))
                  {
                      cn.Open();
                      // Sets Act to 1 on the selected banner; changeRecordCorrect then sets Act to
                      // 0 on the neighbouring banner.
                      SqlCommand cm = new SqlCommand("update BannerMaster set Act=1 where BannerId=@BannerId", cn);
                      cm.Parameters.AddWithValue("@BannerId", Convert.ToInt32(strInsert));
                      cm.ExecuteNonQuery();
                      cm.Dispose();
                      cn.Close();
                  }
                  // Example: row 2 checked with flag 2 sets Act=1 for row 2's banner and Act=0 for
                  // row 1's banner, then moves the checkbox to row 1 so the selection follows the
                  // move.
                  if (flag == 2)
                  {
                      changeRecordCorrect(change, 2);
                      ((CheckBox)(grd.Rows[change - 1].FindControl("CheckBox1"))).Checked = true;
                      ((CheckBox)(grd.Rows[change].FindControl("CheckBox1"))).Checked = false;

                  }
                  else if (flag == 3)
                  {
                      changeRecordCorrect(change, 3);
                      ((CheckBox)(grd.Rows[change + 1].FindControl("CheckBox1"))).Checked = true;
                      ((CheckBox)(grd.Rows[change].FindControl("CheckBox1"))).Checked = false;
                  }
               }
            }
         }
         if (count == 0)
         {
             lblnorecord.Text = "Please Select the record that to be Moved";
         }

         
      }

   #endregion

   #region "ChangeRecordCorrect()"

   /// <summary>
   /// Expects change to have a neighbour in the chosen direction, which changeIndex checks before
   /// calling.
   /// </summary>
   public  void changeRecordCorrect(Int32 change,Int16 flag)
   {
      string re,pbout;

         GridView grd= GrdBanner;
         //To update the record upwards and update the Record in the middle
      if(flag ==2)
      {
         // The banner one row above the moved row is the one updated.
         re = ((Label)(grd.Rows[change - 1].FindControl("lbbannerid"))).Text;
         string upp = ConfigurationManager.AppSettings["Connection.ConnectionString"];
         using (SqlConnection cnn = new SqlConnection(upp))
         {
             cnn.Open();
             SqlCommand cmm = new SqlCommand("update BannerMaster set Act='0' where BannerId=@BannerId", cnn);
             cmm.Parameters.AddWithValue("@BannerId", Convert.ToInt32(re));
             cmm.ExecuteNonQuery();
             cmm.Dispose();
             cnn.Close();
         }
      
      }
      else
      {
          //To update the Record below and update the record in the middle
          ds = ClsBan.getbannerdetail("", "", "0");
         pbout=Convert.ToString(ds.Tables[0].Rows.Count);

          // The banner one row below the moved row is the one updated.
          string re1 = ((Label)(grd.Rows[change + 1].FindControl("lbbannerid"))).Text;
            string down = ConfigurationManager.AppSettings["Connection.ConnectionString"];
         using (SqlConnection cnn = new SqlConnection(down))
         {
             cnn.Open();
             SqlCommand cmm = new SqlCommand("update BannerMaster set Act='0' where BannerId=@BannerId", cnn);
             cmm.Parameters.AddWithValue("@BannerId", Convert.ToInt32(re1));
             cmm.ExecuteNonQuery();
             cmm.Dispose();
             cnn.Close();
         }
      }
   
  
   }

   #endregion
 
   #region "Update Banner Method"
      public void UpdateBannerDetails(Object sender, ImageClickEventArgs e)
      {

          // The clicked ImageButton is passed as is, so the banner to update is identified from
          // that button.
          ClassBannerInsertUpdate.UpdateImageBanner((ImageButton)sender);  
  
         ClsBan = new Bind();
         ds = ClsBan.getbannerdetail("", "", "0");
         GridBindMethod(ds);

         BindDropDown();
         // Resetting both dropdowns to their first item keeps the filters in line with the
         // unfiltered list just bound.
         ddlPageType.SelectedIndex = 0;
         ddlCategory.SelectedIndex = 0;
      }

   #endregion


   #region "Delete Banner"
      public void DeleteBannerById(Object sender, ImageClickEventArgs e)
      {

        
          // The clicked ImageButton is passed as is, so the banner to delete is identified from
          // that button.
          ClassBannerInsertUpdate.DeleteBannerById((ImageButton)sender);
         
         ClsBan = new Bind();
         ds = ClsBan.getbannerdetail("", "", "0");
         GridBindMethod(ds);

         BindDropDown();
         ddlPageType.SelectedIndex = 0;
         ddlCategory.SelectedIndex = 0;

      }

    #endregion 

   #region "To Binding all the Banner Records for Ddl Selection"
    /// <summary>
    /// A value of "0" in either dropdown means no filter. The query gets page-type text, category
    /// text and a third argument that is "0" or the category value.
    /// </summary>
    protected void ddlCategory_SelectedIndexChanged(object sender, EventArgs e)
    {
         ClsBan = new Bind();
       //To bind all the banner
       if (ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() == "0")
       {
           
           ds = ClsBan.getbannerdetail("", "", "0");
         GridBindMethod(ds);

       } //To Bind all the banner depends on the Category
       else if (ddlCategory.SelectedValue.ToString() != "0" && ddlPageType.SelectedValue.ToString() == "0")
       {
           
          ds = ClsBan.getbannerdetail("", "", ddlCategory.SelectedValue.ToString());
         GridBindMethod(ds);
       } //To Bind all the Banenr Depends on the PageType
       else if (ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() != "0")
       {
           
           // Page type alone is filtered by its display text, not its value.
           ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), "", "0");
         GridBindMethod(ds);

       } //To Bind Based on PageType and PageCategory
       else if (ddlCategory.SelectedValue.ToString() != "0" && ddlPageType.SelectedValue.ToString() != "0" && ddlCategory.SelectedItem.ToString() != "Webinars" )
       {
           // With both filters set and any category other than Webinars, filtering is by both
           // display texts.
           ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), "0");
         GridBindMethod(ds);
       }
       else if ( ddlPageType.SelectedValue.ToString() == "8")
       {
         
           // Reached only when both filters are set, the category text is Webinars and the page
           // type value is "8".
           ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), "0");
         GridBindMethod(ds);

       }
       else
       {
           
           // Webinars with any page type other than "8" also passes the category value as the
           // third argument.
           ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), ddlCategory.SelectedValue.ToString());
         GridBindMethod(ds);

       }
    }
   #endregion

    #region "SelectedIndexChanged Event"
    /// <summary>
    /// Uses mostly the same filter rules as the category handler, plus an extra branch for page
    /// type "8" with no category.
    /// </summary>
    protected void ddlPageType_SelectedIndexChanged(object sender, EventArgs e)
    {


        ClsBan = new Bind();

        //To bind all the banner
        if (ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() == "0")
        {
            
            ds = ClsBan.getbannerdetail("", "", "0");
            GridBindMethod(ds);
        }
        else if (ddlPageType.SelectedValue.ToString() == "8" && ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() != "0")
        {
            
            // For page type "8" the category is forced back to "0", and "0" rather than an empty
            // string is passed as category text.
            ddlCategory.SelectedValue = "0";
            ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), "0", "0");
            GridBindMethod(ds);
        } //To Bind based on the PageType
        else if (ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() != "0")
        {
            
            ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), "", "0");
            GridBindMethod(ds);
        }
        else
        {
            
            // With a category selected, the page-type handler always passes the category value as
            // the third argument, Webinars or not.
            ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), ddlCategory.SelectedValue.ToString());
            GridBindMethod(ds);
        }
     
    }
    #endregion

   #region "ChangeOrder Event"

      /// <summary>
      /// Only a Button sender is handled; other senders leave the grid as it is.
      /// </summary>
      public void ChangeOrder(Object sender, EventArgs e)
      {
          Button btn;
          grd = GrdBanner;
          if (sender is Button)
          {
              ClsBan = new Bind();
              btn = (Button)sender;
              // A CommandArgument of -1 moves up and any other number moves down; a non-numeric
              // argument makes Convert.ToInt16 throw.
              if (Convert.ToInt16(btn.CommandArgument) == -1)
              {
                  changeIndex(2);
              }
              else
              {
                  changeIndex(3);
              }
              //To bind all the banner
              if (ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() == "0")
              {
                  
                  // Rebinding after the move applies the same filters as the dropdown handlers, so
                  // the grid shows the changed Act values for the current selection.
                  ds = ClsBan.getbannerdetail("", "", "0");
                  GridBindMethod(ds);

              } //To Bind all the banner depends on the Category
              else if (ddlCategory.SelectedValue.ToString() != "0" && ddlPageType.SelectedValue.ToString() == "0")
              {
                  
                  ds = ClsBan.getbannerdetail("", "", ddlCategory.SelectedValue.ToString());
                  GridBindMethod(ds);
              } //To Bind all the Banenr Depends on the PageType
              else if (ddlCategory.SelectedValue.ToString() == "0" && ddlPageType.SelectedValue.ToString() != "0")
              {
                  
                  ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), "", "0");
                  GridBindMethod(ds);

              } //To Bind Based on PageType and PageCategory
              else if (ddlCategory.SelectedValue.ToString() != "0" && ddlPageType.SelectedValue.ToString() != "0" && ddlCategory.SelectedItem.ToString() != "Webinars")
              {
                  
                  ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), "0");
                  GridBindMethod(ds);
              }
              else if (ddlPageType.SelectedValue.ToString() == "8")
              {
                  
                  ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), "");
                  GridBindMethod(ds);

              }
              else
              {
                  
                  ds = ClsBan.getbannerdetail(ddlPageType.SelectedItem.ToString(), ddlCategory.SelectedItem.ToString(), ddlCategory.SelectedValue.ToString());
                  GridBindMethod(ds);

              }

          }

      }
   #endregion
 
}
