/*
 * Brings the linear pavement marking data up to date the first time the module opens: it builds
 * linear segments, refreshes the partial and mark type lookup rows, and regenerates map shapes.
 * ApplyAvailableUpdates checks whether the segment and shape tables are empty. If the segments are
 * missing, it runs the segment stored procedure, then UpdatePartials and UpdateLinearMarkTypes,
 * then ShapeCreator, then repopulates the map layer's feature table. UpdateModuleFrom7XTo78
 * follows a similar order inside a SQL transaction, then drops older tables. The LMARK_Update
 * table holds one NeedsUpdating flag per UpdatesVersionToApply value, read through NeedsUpdating
 * and cleared through SetUpdateSuccess.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using LorlaRel.RENNORIX;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.PavementMark.OM.Linear;
using VELVATEC.Roadsoft.PavementMark.Shared;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.PavementMark.Linear
{
    /// <summary>
    /// Class that contains updates for linear pavement marking.
    /// </summary>
    public class LinearMarkShapesUpdate
    {

        /// <summary>
        /// Enum to track logical updates.
        /// </summary>
        enum UpdatesVersionToApply
        {
            /// <summary>
            /// These integers are stored in LMARK_Update.UpdateVersionEnum and used as the lookup
            /// key there, so changing an existing value would detach it from its stored flag row.
            /// </summary>
            UpdateModuleFrom7XTo78 = 1,
            UpdateModuleFrom780To781 = 2
        }

        /// <summary>
        /// This method should add code to automatically apply any needed updates that
        /// are for shapes or other data that is generated from the database. We want to 
        /// do this separate from the main module because an update only needs to be 
        /// applied the first time a module is invoked.
        /// </summary>
        public static void ApplyAvailableUpdates(ViewManager viewManager)
        {
            // Both checks use the global connection outside any transaction. Their results decide
            // whether any work runs at all, so a database with rows in both tables skips the whole
            // method.
            bool hasShapes = CommonDBUtils.TableHasRows("RSUser.TTK_PMarkL_GEO", CoreUtils.GlobalUserInfo.ConnectionInfo);
            bool hasSegments = CommonDBUtils.TableHasRows("dbo.LMARK_LinearSegment", CoreUtils.GlobalUserInfo.ConnectionInfo);

            // The segment build runs only when the segment table is empty. The shapes are
            // regenerated when either the segment table or the shape table is empty.
            if (!hasSegments || !hasShapes)
            {
                // The helper is disposed at the end of the block, so the progress display closes
                // even if shape creation throws.
                using (ProgressHelper helper = new ProgressHelper("Creating Linear PMark Shapes...", viewManager.HostingForm))
                {
                    if (!hasSegments)
                    {
                        // The segment table must be filled before the partials and mark types are
                        // rewritten and before shapes are generated, because shape creation reads
                        // the segments this procedure produces.
                        Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.LMARK_UpdateSegmentsToNewTable", 600, null);

                        // UpdatePartials runs before UpdateLinearMarkTypes, and the second method
                        // recomputes the names of the partials attached to each mark type.
                        // Partials reached through a mark type therefore end up with the names
                        // from the second pass.
                        UpdatePartials();
                        UpdateLinearMarkTypes();
                    }
                    // When only the shape table is empty, this is the first step that runs, and
                    // the segment and lookup rows are left as they are.
                    ShapeCreator PMarkShapesUpdate = new ShapeCreator();
                    PMarkShapesUpdate.ShapeCreatorStatusUpdated +=
                        (sender, e) =>
                        {
                            // Progress events that report zero percent are dropped, so the sub
                            // status only moves once ShapeCreator reports real progress.
                            if (e.PctDone > 0)
                                helper.SetSubStatus(e.PctDone);
                        };

                    // The text sub status is shown first, and the percentage events raised during
                    // CreateLinearPMarkShapes then replace it.
                    helper.SetSubStatus(@"Updating shapes...");
                    PMarkShapesUpdate.CreateLinearPMarkShapes();
                    helper.HideSubProgress();

                    // force repopulation of feature table since we imported the shapes again
                    var featureLayer = (BuiltinMapLayer)viewManager.CurrentView.MapLayers[RoadsoftLayerType.LinearPavementMarking];
                    // The cast assumes the current view's linear pavement marking layer is a
                    // BuiltinMapLayer. Another layer type there would throw InvalidCastException
                    // after the shapes were already written.
                    featureLayer.PopulateUserFeatureTable();
                }
            }
        }

        /// <summary>
        /// Clears the NeedsUpdating flag in the LMARK_Update row keyed by the enum's integer value.
        /// If no row exists for that version, the UPDATE matches nothing and no row is created.
        /// </summary>
        private static void SetUpdateSuccess(ViewManager viewManager, UpdatesVersionToApply updateVersion)
        {
            Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE LMARK_Update SET NeedsUpdating=@NeedsUpdating " +
                                                                           "WHERE UpdateVersionEnum=@UpdateVersionEnum ",
                                                                           "@NeedsUpdating", false,
                                                                           "@UpdateVersionEnum", (int)updateVersion);
        }
        /// <summary>
        /// Reads the flag for one update version without taking locks. If there is no row, it
        /// inserts one with NeedsUpdating = 1 and reports true, so a version counts as pending
        /// until SetUpdateSuccess clears it.
        /// </summary>
        private static bool NeedsUpdating(ViewManager viewManager, UpdatesVersionToApply updateVersion)
        {
            var dt =
                Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                    "SELECT NeedsUpdating, UpdateVersionEnum FROM LMARK_Update WITH (NOLOCK) " +
                                    "WHERE UpdateVersionEnum=@UpdateVersionEnum ",
                                    "@UpdateVersionEnum", (int)updateVersion);
            // An empty result means the version has never been recorded. Seeding the row here lets
            // SetUpdateSuccess find it later.
            if (0 == dt.Rows.Count)
            {
                Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,
                                  "INSERT INTO LMARK_Update (NeedsUpdating, UpdateVersionEnum) VALUES(1, @Version)",
                                  "@Version", (int)updateVersion);
                return true;
            }

            // The value goes through ToString and bool.Parse, so a stored value whose text is not
            // "True" or "False" throws FormatException. A DBNull gives an empty string and throws
            // as well.
            return bool.Parse(dt.Rows[0]["NeedsUpdating"].ToString());
        }

        /// <summary>
        /// Runs the module upgrade in a fixed order. First it converts the colors and builds the
        /// segments in one transaction and commits them. Next it rewrites the partials and mark
        /// types, regenerates shapes if needed, drops the older tables, and finally clears this
        /// version's flag. The flag is cleared only if every step inside the try succeeds.
        /// </summary>
        private static void UpdateModuleFrom7XTo78(ViewManager viewManager, UpdatesVersionToApply updateVersion)
        {
            using(ProgressHelper helper = new ProgressHelper("Updating Database for Linear PMark...", viewManager.HostingForm))
            {
                // Both layers are loaded and opened before any database work begins, and each is
                // cast to DRAROVEL_LayerVector. If a loaded layer is not that type, the method
                // stops here before touching the database.
                BuiltinMapLayer fwSegmentLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
                fwSegmentLayer.OpenLayer();
                DRAROVEL_LayerVector fwLayerVector = (DRAROVEL_LayerVector)fwSegmentLayer;

                BuiltinMapLayer pmarkLayer = BuiltinMapLayer.Load(RoadsoftLayerType.LinearPavementMarking);
                pmarkLayer.OpenLayer();
                DRAROVEL_LayerVector pmarkLayerVector = (DRAROVEL_LayerVector)pmarkLayer;

                Dictionary<int, DRAROVEL_Shape> pmarkFeatureShapeLookup = new Dictionary<int, DRAROVEL_Shape>();

                
                SqlTransaction trans = null;
                 
                string logTxt = string.Empty;
                 
                // A dedicated connection is opened here so that the color conversion and the
                // segment build share one transaction. Later steps use the global connection info
                // instead.
                using (SqlConnection con = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
                {
                    con.Open();
                    // Only the calls that take trans run inside this transaction. An exception in
                    // UpdateLinearMarkColorTable or the procedure leaves it uncommitted and
                    // escapes this method, because the try block starts after the commit.
                    trans = con.BeginTransaction();

                    UpdateLinearMarkColorTable(trans);

                    // if the table already has rows then this has already been done once.
                    bool justInserted = false;
                    if (!CommonDBUtils.TableHasRows("dbo.LMARK_LinearSegment", trans))
                    {
                        Procs.ExecuteNonQuery(trans, "dbo.LMARK_UpdateSegmentsToNewTable", 600, null);
                        justInserted = true;
                    }
                    // Committing before UpdatePartials matters: those lookup objects save through
                    // their own connections. Uncommitted segment rows on this connection could
                    // otherwise be invisible to them or block them.
                    trans.Commit();
                    UpdatePartials();
                    UpdateLinearMarkTypes();
                    try
                    {
                        //if it's the first run or the files aren't present recreate them.
                        if (justInserted || !CommonDBUtils.TableHasRows("RSUser.TTK_PMarkL_FEA", CoreUtils.GlobalUserInfo.ConnectionInfo))
                        {

                            // The shapes are rebuilt when the segments were just created in this
                            // run or when the feature table has no rows. This covers both a first
                            // upgrade and a database whose shape data was removed.
                            var helper2 = new ShapeCreator();
                            helper2.ShapeCreatorStatusUpdated +=
                                (sender, e) =>
                                    {
                                        if (e.PctDone > 0)
                                            helper.SetSubStatus(e.PctDone);
                                    };

                            helper.SetSubStatus(@"Updating shapes...");
                            helper2.CreateLinearPMarkShapes();
                            helper.HideSubProgress();

                        }
                        //Now that we have updated all the tables we can safely remove the old references to the tables we won't be using this version.
                        logTxt = "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PMARK_Linear]') AND type in (N'U')) DROP TABLE dbo.PMARK_Linear;\r\n" +
                            "IF  EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[PMARK_LinearType]') AND type in (N'U')) DROP TABLE dbo.PMARK_LinearType;\r\n" +
                            "ALTER TABLE [dbo].[PMARKL_Segment] DROP CONSTRAINT [FK_PMARKL_Segment_PMarkL];\r\n" +
                            "DROP TABLE dbo.PMARKL_Segment;\r\n" +
                            "DROP TABLE dbo.PMARKL;\r\n" +
                            "DROP TABLE dbo.PMARKL_Type;";
                        // The first two statements drop their tables only if those tables exist.
                        // The constraint drop and the last three table drops have no existence
                        // check, so a second run fails here, after the shapes were rebuilt but
                        // before the flag is cleared.
                        Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, logTxt, new object[] { });

                         //set the module updated flag
                        Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "UPDATE LMARK_Update SET NeedsUpdating=@NeedsUpdating " +
                                "WHERE UpdateVersionEnum=@UpdateVersionEnum ",
                                "@NeedsUpdating", false,
                                "@UpdateVersionEnum", (int)updateVersion);

                    }
                    catch (Exception ex)
                    {
                        // Any failure in shape creation, the drops or the flag update is shown to
                        // the user and not rethrown. The flag row stays set, so NeedsUpdating
                        // keeps reporting this version as pending.
                        CommonUtils.DisplayException(ex);
                    }
                    finally
                    {
                        // Closing here happens before the using block disposes the connection. The
                        // transaction has already been committed by this point.
                        con.Close();
                    }
                }
            }
        }
 
        /// <summary>
        /// Updates the linear mark color table in the lookup database
        /// </summary>
        /// <param name="trans"></param>
        private static void UpdateLinearMarkColorTable(SqlTransaction trans)
        {
            // Each Multiplier value is read, converted and written back in place under the same
            // transaction. Running this twice would reinterpret already converted values, so it
            // relies on the caller's one-time upgrade flow.
            var colorData = Inline.GetDataTable(trans, "SELECT ID, Multiplier FROM LMARK_zlk_Color");
            foreach (DataRow row in colorData.Rows)
            {
                // The cast to int requires Multiplier to be a non-null int column. A DBNull or a
                // different numeric type throws InvalidCastException and aborts the transaction's
                // work.
                Color color = ConvertVB6RGBToDotNetARGB((int)row["Multiplier"]);
                Inline.ExecuteNonQuery(trans, "UPDATE LMARK_zlk_Color SET Multiplier=@Multiplier WHERE ID=@ID",
                                       "@Multiplier", color.ToArgb(), "@ID", (int)row["ID"]);
            }
        }
        /// <summary>
        /// Converts VB6 colors to .NET ARGB values
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        private static Color ConvertVB6RGBToDotNetARGB(int color)
        {
            // Example: input 0x00FF8040 gives red 0x40, green 0x80 and blue 0xFF, since the low
            // byte holds red and the third byte holds blue. Any high byte in the input is ignored
            // by the masks.
            byte red = (byte)((color & 0x000000FF)); // Use first 8 bits for red
            byte green = (byte)((color & 0x0000FF00) >> 8); // Remove red pixels, then get next 8 bits for green
            byte blue = (byte)((color & 0x00FF0000) >> 16); // Remove red and green pixels, then get next 8 bits for blue

            // The three-argument FromArgb sets alpha to 255. For the example above, ToArgb then
            // yields 0xFF4080FF, which is negative as a signed int.
            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Rebuilds the display text of every partial from its color and line style, then saves
        /// each one. Every partial must have a non-null Color and LineStyle, or building the name
        /// throws.
        /// </summary>
        private static void UpdatePartials()
        {
            foreach (LinearMarkTypePartial p in Lookups.PartialLookup)
            {
                string name = p.Color.Name + '-' + p.LineStyle.Description;
                // Name is capped at 50 characters and Description at 100. For a 60-character
                // combined string, Name gets the first 50 and Description the whole string.
                p.Name = name.Substring(0, name.Length > 50 ? 50 : name.Length);
                p.Description = name.Substring(0, name.Length > 100 ? 100 : name.Length);

                string abbr = p.Color.Abbreviation + '-' + p.LineStyle.Description;
                p.Abbreviation = abbr.Substring(0, abbr.Length > 25 ? 25 : abbr.Length);

                // Each partial is saved on its own, so a failure partway leaves the earlier
                // partials already updated.
                p.Update();
            }
        }

        private static void UpdateLinearMarkTypes()
        {
            // The mark types are copied to an array before the loop, so saving or creating mark
            // types cannot disturb the enumeration. The line style and color arrays are filled but
            // not read.
            LinearMarkType[] markTypes = Lookups.LinearMarkTypeLookup.ToArray();
            LineStyleLookupValue[] lines = Lookups.LineStyleLookup.ToArray();
            ColorLookupValue[] colors = Lookups.ColorLookup.ToArray();

            // Every switch case below fetches color ID 1 or 2, so without both IDs the method
            // returns before changing anything, including the Bike Chevrons type created at the
            // end.
            if (!Lookups.ColorLookup.ContainsID(1))
                return;

            if (!Lookups.ColorLookup.ContainsID(2))
                return;

            foreach (LinearMarkType mark in markTypes)
            {
                // Each listed mark ID gets fixed colors, line styles, a double flag, an image and
                // a display priority from 0 to 10. IDs not listed keep their current values but
                // still get their partial names recomputed and are saved.
                switch (mark.ID)
                {
                    case 1:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.IsDouble = true;
                        mark.Image = Properties.Resources.NoPassRight32x32;
                        mark.DisplayPriority = 0;
                        break;
                    case 2:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.IsDouble = true;
                        mark.Image = Properties.Resources.NoPassLeft32x32;
                        mark.DisplayPriority = 1;
                        break;
                    case 3:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.IsDouble = true;
                        mark.Image = Properties.Resources.DoubleYellow;
                        mark.DisplayPriority = 2;
                        break;
                    case 4:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.IsDouble = false;
                        mark.Image = Properties.Resources.PassBoth;
                        mark.DisplayPriority = 3;
                        break;
                    case 5:

                        // Cases 5 and 6 set only colors, keeping each partial's existing line
                        // style, and they share the same image.
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.IsDouble = false;
                        mark.Image = Properties.Resources.SolidYellow;
                        mark.DisplayPriority = 4;
                        break;

                    case 6:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.IsDouble = false;
                        mark.Image = Properties.Resources.SolidYellow;
                        mark.DisplayPriority = 5;
                        break;
                    case 7:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(1);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(1);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.IsDouble = false;
                        mark.Image = Properties.Resources.DashedWhite;
                        mark.DisplayPriority = 6;
                        break;
                    case 10:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(1);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(1);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.IsDouble = false;
                        mark.Image = Properties.Resources.SingleWhite;
                        mark.DisplayPriority = 7;
                        break;
                    case 101:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.IsDouble = true;
                        mark.Image = Properties.Resources.NoPassLeft32x32;
                        mark.DisplayPriority = 8;
                        break;
                    case 102:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(1);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.IsDouble = true;
                        mark.Image = Properties.Resources.NoPassRight32x32;
                        mark.DisplayPriority = 9;
                        break;
                    case 103:
                        mark.LeftPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.RightPartial.Color = Lookups.ColorLookup.GetByID(2);
                        mark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(0);
                        mark.IsDouble = true;
                        mark.Image = Properties.Resources.DoubleYellow;
                        mark.DisplayPriority = 10;
                        break;

                }
                // Both partials are renamed after the switch using the same caps as
                // UpdatePartials: 50 characters for Name, 100 for Description and 25 for
                // Abbreviation. This keeps the text in step with the colors and styles just
                // assigned.
                string name = mark.LeftPartial.Color.Name + '-' + mark.LeftPartial.LineStyle.Description;
                mark.LeftPartial.Name = name.Substring(0, name.Length > 50 ? 50 : name.Length);
                mark.LeftPartial.Description = name.Substring(0, name.Length > 100 ? 100 : name.Length);

                string abbr = mark.LeftPartial.Color.Abbreviation + '-' + mark.LeftPartial.LineStyle.Description;
                mark.LeftPartial.Abbreviation = abbr.Substring(0, abbr.Length > 25 ? 25 : abbr.Length);


                name = mark.RightPartial.Color.Name + '-' + mark.RightPartial.LineStyle.Description;
                mark.RightPartial.Name = name.Substring(0, name.Length > 50 ? 50 : name.Length);
                mark.RightPartial.Description = name.Substring(0, name.Length > 100 ? 100 : name.Length);

                abbr = mark.RightPartial.Color.Abbreviation + '-' + mark.RightPartial.LineStyle.Description;
                mark.RightPartial.Abbreviation = abbr.Substring(0, abbr.Length > 25 ? 25 : abbr.Length);

                // Save persists the mark type once per iteration, so an exception leaves earlier
                // types saved and later ones untouched.
                mark.Save();
            }

            // The new type starts from LinearMarkType.Default(), and only the fields set below are
            // changed. It uses color ID 1 and line style ID 3 on both sides.
            LinearMarkType newMark = LinearMarkType.Default();
            newMark.Name = "Bike Chevrons";
            newMark.Abbreviation = "BKCV";
            newMark.Description = "This represents bike chevrons that are placed linearly along the road.";
            newMark.LeftPartial.Color = Lookups.ColorLookup.GetByID(1);
            newMark.RightPartial.Color = Lookups.ColorLookup.GetByID(1);
            newMark.LeftPartial.LineStyle = Lookups.LineStyleLookup.GetByID(3);
            newMark.RightPartial.LineStyle = Lookups.LineStyleLookup.GetByID(3);
            newMark.IsDouble = true;
            newMark.Image = Properties.Resources.Sharrow32x32;

            // Create takes the mark by ref, so newMark may be replaced by the object Create
            // returns. A new row is added on every call that gets past the color checks.
            LinearMarkType.Create(ref newMark);

        }

        /// <summary>
        /// Matches mark types by their exact Description text. It gives four of them built-in
        /// images and marks five others as not user defined, saving each match on its own. It
        /// returns false after showing any exception; types saved before the failure stay changed.
        /// </summary>
        private static bool UpdateModuleFrom780To781(ViewManager viewManager, UpdatesVersionToApply updateModuleFrom78To80)
        {
            try
            {
                // Descriptions are compared case-sensitively with ==, so a type whose text differs
                // by case or spacing is left alone.
                foreach (LinearMarkType markType in Lookups.LinearMarkTypeLookup)
                {
                    // update existing marks to use image instead of polygons
                    if (markType.Description == "Crosshatching")
                    {
                        markType.Image = Properties.Resources.CrossHatching;
                        markType.Save();
                    }
                    else if (markType.Description == "Parking Spaces")
                    {
                        markType.Image = Properties.Resources.ParkingSpaces32x32;
                        markType.Save();
                    }
                    else if (markType.Description == "Median Nose")
                    {
                        markType.Image = Properties.Resources.MedianNose32x32;
                        markType.Save();
                    }
                    else if (markType.Description == "Rumble Strip")
                    {
                        markType.Image = Properties.Resources.RumbleStrip32x32;
                        markType.Save();
                    }
                    else if (markType.Description == "Edge Line")
                    {
                        // These five branches change only UserDefined and leave the image as it
                        // was.
                        markType.UserDefined = false;
                        markType.Save();
                    }
                    else if (markType.Description == "Passing Zone:Left Pass")
                    {
                        markType.UserDefined = false;
                        markType.Save();
                    }
                    else if (markType.Description == "Passing Zone:Right Pass")
                    {
                        markType.UserDefined = false;
                        markType.Save();
                    }
                    else if (markType.Description == "No Passing Zone:Right")
                    {
                        markType.UserDefined = false;
                        markType.Save();
                    }
                    else if (markType.Description == "No Passing Zone:Left")
                    {
                        markType.UserDefined = false;
                        markType.Save();
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is shown here instead of being rethrown, so the caller learns of the
                // failure only from the false return value.
                CommonUtils.DisplayException(ex);
                return false;
            }

            // True means every matching type was saved without an exception, including when no
            // description matched at all.
            return true;
        }
    }
}
