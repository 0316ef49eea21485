using System;
using System.Windows.Forms;

namespace PointCloudForm
{
    // Types the forms use that no file of the part held.

    /// <summary>A form that shows the selections of a model (CListViewSubject calls it on every change).</summary>
    public interface IObserver
    {
        void UpdateListView(String modelName, String[] pointsSelectionName);
    }

    public interface IListViewSubject
    {
        void RegisterObserver(IObserver obs);
        void RemoveObserver(IObserver obs);
        void NotifyObservers();
    }

    /// <summary>What CPointCloud_PickForm asks AddEnt2CadMgd to draw; closeEntity (4) ends the 3D polyline.</summary>
    public enum CmdType { addpt = 0, newPoly3D = 1, addvertex = 2, entVertex = 3, closeEntity = 4 }

    /// <summary>Which rototranslation the picked points get: none, the station points' matrix, or the cloud's.</summary>
    public enum ApplyRoTraMatrix { noMatrix = 0, useStaPoints = 1, usePointcloud = 2 }

    /// <summary>The cloud import dialogs (not in the part); the triangulation only disables and enables them.</summary>
    public class CLoaderForm : Form
    {
        public void ControlAbilitation(bool abilitation)
        {
            Enabled = abilitation;
        }
    }

    public class CLoaderThreadForm : Form
    {
    }
}
