namespace PointCloudForm
{
    /// <summary>
    /// The entry points that show the dialogs (the point-cloud host that showed them is not in the repo), one per
    /// help topic, for CDProjectManager.InvokeMethod; a dialog already open is not opened twice.
    /// </summary>
    public static class CPointCloudCommands
    {
        public static void Pcle()
        {
            if (CSetterForm.GetIfCreated() == 0)
                new CSetterForm().Show();
        }

        public static void Pcls()
        {
            if (CSelectorForm.GetIfCreated() == 0)
                new CSelectorForm().Show();
        }

        public static void Pclt()
        {
            if (CTriangulatorForm.GetIfCreated() == 0)
                new CTriangulatorForm().Show();
        }

        public static void Zfgeo()
        {
            if (CGeorefForm.GetIfCreated() == 0)
                new CGeorefForm().Show();
        }

        public static void Zfpic()
        {
            new CPointCloud_PickForm().Show();
        }
    }
}
