/*
 * Runs a search over segment definitions limited to one asset type, and saves grid edits back as
 * segment components. A caller opens the view through InitView(modal, segmentID, assetType), which
 * stores the segment ID and asset type code in applet state. InitialLoad copies the ID into the
 * search box, and PerformSearch adds the asset-type filter. The add, update and delete handlers
 * re-run the search after a successful save, and CleanUpStateSettings clears both state values.
 */
using System;
using Welririx.Core;
using Welririx.UI.Web;
using Welririx.UI.Web.Base;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Controls.Base;
using Welririx.UI.Web.State.Base;
using Welririx.UI.Web.Thread.Executors;
using Welririx.Search;
using Welririx.Core.Data;


namespace Welririx.AssetManagement.AgencyDefined
{
    
	/// <summary>
	/// Summary description for SegmentDefinitionApplet.
	/// </summary>
	/// 

	[CLSCompliant(false)]
	public class SegmentDefinitionApplet : SearchApplet
	{
		/// <summary>
		/// Appended to PagePath to form the user control that each InitView overload loads.
		/// </summary>
		private const string _segmentDefinition = "/SegmentDefinition.ascx";
        private const string _segmentStateId = "CurrentSegment";
        private const string _assetTypeCode = "AssetTypeCode";

        /// <summary>
        /// The state value is cast straight to int, so an int must already have been saved, as
        /// InitView(modal, segmentID, assetType) does, before this is read.
        /// </summary>
        protected int AssetTypeCode
        {
            get
            {
                return (int)GetStateValue(_assetTypeCode);
            }
            set
            {
                SaveStateValue(_assetTypeCode, value);
            }
        }

        protected string SegmentID
        {
            get
            {
                return (string)GetStateValue(_segmentStateId);
            }
            set
            {
                SaveStateValue(_segmentStateId, value);
            }
        }

        public override Result InitView()
        {
            return InitView(true, PagePath + _segmentDefinition);
        }

        public Result InitView(bool modal)
        {
            return base.InitView(modal, true, PagePath + _segmentDefinition);
        }

        /// <summary>
        /// The base view is initialized first and the two state values are saved after it; these
        /// assignments do not change the returned initialization result.
        /// </summary>
        public Result InitView(bool modal, string segmentID, int assetType)
        {
            Result result = InitView(modal);
            SegmentID = segmentID;
            AssetTypeCode = assetType;
            return result;
        }

        /// <summary>
        /// The box named SearchEdit_ebID is filled with SegmentID before the base load runs, so the
        /// base load sees that ID already in place; if the control is not found, the box is skipped
        /// and the base load still runs.
        /// </summary>
        protected override Result InitialLoad()
        {
            Result result = Result.Success;

            EditBox editID = (EditBox)FindControl(GetDecoratedName("SearchEdit_ebID"));
            if (editID != null)
            {
                editID.Text = SegmentID;
            }

            result += base.InitialLoad();
            return result;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            ClearStateValue(_segmentStateId);
            ClearStateValue(_assetTypeCode);
        }

        /// <summary>
        /// Callers may pass null, in which case a new collection is made so the asset-type
        /// condition can still be added. For example, with AssetTypeCode 4 the search gets the
        /// condition Segment.AssetType.AssetType equal to 4 alongside any conditions passed in.
        /// </summary>
        protected override Result PerformSearch(DBOperativeCollection oWhere, bool substitute)
        {
            Result result = Result.Success;
      
           
            if (oWhere == null)
            {
                oWhere = new DBOperativeCollection();
            }
            oWhere.Add(new IDOperativeByCommonID("AssetManagement.AgencyDefined", "Segment.AssetType.AssetType", ComparisonOperator.Equal, AssetTypeCode));
            

            result += base.PerformSearch(oWhere, substitute);

            return result;
        }

        /// <summary>
        /// Every added row and every updated row is saved; the edits are accepted only when all
        /// the saves succeed.
        /// </summary>
        public Result OnSegmentAddorUpdate()
        {
            Result result = Result.Success;

            // The grid that raised the event is found through VContext.SourceID; any source that
            // is not a GridState leaves the result as success and nothing is saved.
            object source = GetControlValue(VContext.SourceID);
            if (source is GridState)
            {
                GridState.GridRowCollection rowsAdded = ((GridState)source).AddedRows;
                // Added rows are saved before updated rows.
                foreach (GridState.GridRow row in rowsAdded)
                {
                    result += AddOrUpdateSegmentDefinition(row, true);
                }
                GridState.GridRowCollection rowsUpdated = ((GridState)source).UpdatedRows;
                foreach (GridState.GridRow row in rowsUpdated)
                {
                    result += AddOrUpdateSegmentDefinition(row, false);
                }

                // Edits are accepted and the grid is searched again only when every save
                // succeeded; on failure AcceptEdits is not called.
                if (result.IsSuccess)
                {
                    ((GridState)source).AcceptEdits();
                    result += PerformSearch();
                }
                else
                {
                     // For IDNotUnique the error result is replaced by success, and the duplicate ID
                     // message is shown on the grid's ID column instead of failing the request.
                     if (result.Code == Segment.IDNotUnique)
                     {
                        string segmentDefIDExists = "Segment Definition ID already exists";
                        result = Result.Success;
                        if (result.IsSuccess)
                        {
                            // The validation key is the decorated grid name followed by "!ID".
                            string controlName = GetDecoratedName("gSegmentDefninition");
                            SetValidationMessage(controlName + "!ID", segmentDefIDExists);
                        }
                    }
                     
                }
            }
            return result;
        }

        /// <summary>
        /// For an update, the segment is loaded by the row's SegmentKey cell and, if it is found,
        /// its ID and Description are taken from the row before Update; if no data is found, the
        /// load result is returned and nothing is written. For an add, the asset type comes from
        /// the AssetTypeCode state, not from the row. If NewComponent returns null, success is
        /// returned without saving.
        /// </summary>
        private Result AddOrUpdateSegmentDefinition(GridState.GridRow row, bool bAdd)
        {
            Result result = Result.Success;

            ISegment Segmentdef = NewComponent<ISegment>();
            if (Segmentdef != null)
            {
                if (!bAdd)
                {
                    Segmentdef.SegmentKey = Converter.CastToInt(row.Cells["SegmentKey"].Value);
                    result += Segmentdef.LoadByKey();
                    if (result.IsSuccess && !result.IsNoDataFound)
                    {
                        if (Segmentdef.ID != row.Cells["ID"].Value.ToString())
                        {
                            Segmentdef.ID = row.Cells["ID"].Value.ToString();
                        }
                        Segmentdef.Description = row.Cells["Description"].Value.ToString();

                        result += Segmentdef.Update();
                    }
                  }
                  if (bAdd) 
                    {
                        Segmentdef.AssetType.AssetType = AssetTypeCode;
                        Segmentdef.ID = row.Cells["ID"].Value.ToString();
                        Segmentdef.Description = row.Cells["Description"].Value.ToString();

                        result += Segmentdef.Add();
                    }
             }

            return result;
        }

        /// <summary>
        /// Acts only when exactly one key was deleted in the grid; with zero or several deleted
        /// keys nothing is done and success is returned.
        /// </summary>
        public Result OnSegmentDelete()
        {
            Result result = Result.Success;

            object source = GetControlValue(VContext.SourceID);
            if (source is GridState)
            {
                if (((GridState)source).DeletedKeys.Count == 1)
                {
                    int segmentKey = Converter.CastToInt(((GridState)source).DeletedKeys[0]);
                    
                    // A definition is deleted only if no segment agency asset references it: the
                    // collection is loaded filtered by the key, and a no-data result means nothing
                    // uses it.
                    ISegmentAgencyAssetCollection colSegAgencyAssets = NewComponent<ISegmentAgencyAssetCollection>();
                    colSegAgencyAssets.Segment = segmentKey;
                    result += colSegAgencyAssets.Load();
                    if (result.IsSuccess && result.IsNoDataFound)
                    {
                        ISegment Segmentdef = NewComponent<ISegment>();
                        if (Segmentdef != null)
                        {
                            Segmentdef.SegmentKey = segmentKey;
                            // The load result replaces the accumulated result, which at this point
                            // holds the successful no-data collection load.
                            result = Segmentdef.LoadByKey();
                            if (result.IsSuccess && !result.IsNoDataFound)
                            {
                                result += Segmentdef.Delete();
                                if (result.IsSuccess)
                                {
                                    result +=PerformSearch();
                                }
                            }
                        }
                    }
                    else if (result.IsSuccess)
                    {
                        // If the definition is in use, an information box is shown instead of an
                        // error; a failed lookup is returned as it is.
                        string messageSegmentInUse = "Segment Definition cannot be deleted because it has been used to create a Segment asset.";
                        result = Result.Success;
                        if (result.IsSuccess)
                        {
                            result += OpenMessageBox(messageSegmentInUse, CmdShowMessageBox.MessageBoxType.Info);
                        }
                    }
                   
                }
            }

            return result;
        }
        	 
	}
}
