/*
 * Holds process-wide static references: one CListViewSubject shared by forms as observers, and one
 * slot per form type. CGeorefForm puts itself in georefForm when it is built and sets it back to
 * null on close, which is what GetIfCreated tests.
 */
namespace PointCloudForm
{
  //---------------------------------------------------------------------------
  //---------------------------------------------------------------------------
  public class CRunningFormReference
  {
    //-------------------------------------------------------------------------
    //                        A T T R I B U T I
    //-------------------------------------------------------------------------
    public static CListViewSubject listViewSubject = new CListViewSubject();
    public static CLoaderForm loaderForm = null;
    public static CLoaderThreadForm loaderThreadForm = null;
    public static CSelectorForm selectorForm = null;
    public static CSetterForm setterForm = null;
    public static CTriangulatorForm triangulatorForm = null;
    public static CTriangulatorThreadForm triangulatorThreadForm = null;
    public static CGeorefForm georefForm = null;

  }
}
