using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace VELVATEC.Roadsoft.Road.OM
{
    /// <summary>
    /// The status of a road project (column PROJECT.Status, described in zlkPROJ_Status). The codes
    /// of Proposed, Planned, Approved and Completed stand in no file: they are chosen.
    /// </summary>
    public enum ProjectStatus : short
    {
        Undefined = 0,
        Proposed = 1,  // chosen
        Planned = 2,   // chosen
        Approved = 3,  // chosen
        Completed = 4  // chosen
    }

    /// <summary>
    /// A road project (table dbo.PROJECT). Stored through <see cref="DAL.OMDAL"/>; each setter
    /// notifies a change.
    /// </summary>
    public partial class Project : INotifyPropertyChanged
    {
        private int _ID;
        private ProjectStatus _Status;

        public event PropertyChangedEventHandler PropertyChanged;

        public Project()
        {
        }

        /// <summary>The stored project with the given ID (its dbo.PROJECT row and its segments).</summary>
        public Project(int id)
        {
            _ID = id;
            Load();
        }

        public int ID { get { return _ID; } set { Set(ref _ID, value, nameof(ID)); } }
        public ProjectStatus Status { get { return _Status; } set { Set(ref _Status, value, nameof(Status)); } }

        private void Set<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public interface IProjectDAL
    {
        DataTable GetProject(int projectID);
        DataTable GetProjects();
        DataTable GetProjectsForGrid();
        string CheckForLinkedPlanner(int projectID);
        DataTable GetSegmentUIDs(int projectID);
        List<int> GetSegmentIDs(int projectID);
        void Delete(Project project);
        void Save(Project project);
        void AddSegment(int projectID, int segmentID);
        void RemoveSegment(int projectID, int prno, decimal bmp, decimal emp);
    }

    public partial interface IRoadOMDataAccessLayer
    {
        IProjectDAL Project { get; }
    }
}
