/*
 * Opens a modal project search form for a database set whose entity type is only known at run
 * time. Display finds the generic DisplayForm by reflection, closes it over the set's entity type
 * and invokes it. DisplayForm loads the set's records, shows ProjectSearchForm<T> with a new
 * entity alongside them, and disposes the form when it closes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using VELVATEC.Roadsoft.Shared;
using static DALRINOR.WinForms.Controls.Utilities;

namespace VELVATEC.Roadsoft.Core.Forms
{
    public abstract class ProjectSearchForm : RSLDCBaseForm
    {
        public enum Mode
        {
            OpenEdit,
            EditShapeAssociations,
            Reports
        }

        public static void Display(Mode editShapeAssociations, IDBSet projectDBSet,
            Action<IDatabaseEntity> selectAndDisplayShapes,
            Action<IDatabaseEntity> editProjectDetails, Action<IDatabaseEntity> updateAssociationsToCurrentSelection)
        {
            // GetRuntimeMethods also returns non-public methods, so the private DisplayForm is
            // found; the first argument is the mode, and the null target fits a static method.
            typeof(ProjectSearchForm).GetRuntimeMethods()
                .First(me => me.Name == "DisplayForm" && me.GetParameters().Length == 5).MakeGenericMethod(projectDBSet.EntityInitializer.Type).Invoke(null, new object[]
                {
                    editShapeAssociations, projectDBSet, selectAndDisplayShapes, editProjectDetails,
                    updateAssociationsToCurrentSelection
                });
        }

        private static void DisplayForm<T>(Mode mode, DBSet<T> projectDBSet,
            Action<IDatabaseEntity> selectAndDisplayShapes, Action<IDatabaseEntity> editProjectDetails,
            Action<IDatabaseEntity> updateAssociationsToCurrentSelection) where T : IDatabaseEntity, new()
        {
            // A freshly constructed entity is passed to the form together with the retrieved
            // records.
            T projectIdentity = new T();
            ObservableCollection<T> dbResults = new ObservableCollection<T>(projectDBSet.Retrieve());
            using (var form = new ProjectSearchForm<T>(projectIdentity, dbResults, mode, selectAndDisplayShapes,
                       editProjectDetails, updateAssociationsToCurrentSelection))
            {
                form.ShowDialog();
            }
        }
    }
}
