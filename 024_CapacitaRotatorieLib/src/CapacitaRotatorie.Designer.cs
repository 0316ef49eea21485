namespace CapacitaRotatorieLib {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class CapacitaRotatorie {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CapacitaRotatorie() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CapacitaRotatorieLib.CapacitaRotatorie", typeof(CapacitaRotatorie).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string Analisys_period {
            get {
                return ResourceManager.GetString("Analisys_period", resourceCulture);
            }
        }
        
        internal static string ANN {
            get {
                return ResourceManager.GetString("ANN", resourceCulture);
            }
        }
        
        internal static string Approach {
            get {
                return ResourceManager.GetString("Approach", resourceCulture);
            }
        }
        
        internal static string Approaches_capacity {
            get {
                return ResourceManager.GetString("Approaches_capacity", resourceCulture);
            }
        }
        
        internal static string Circle_capacity {
            get {
                return ResourceManager.GetString("Circle_capacity", resourceCulture);
            }
        }
        
        internal static string Close_program {
            get {
                return ResourceManager.GetString("Close_program", resourceCulture);
            }
        }
        
        internal static string Ctot {
            get {
                return ResourceManager.GetString("Ctot", resourceCulture);
            }
        }
        
        internal static string Delta_K {
            get {
                return ResourceManager.GetString("Delta_K", resourceCulture);
            }
        }
        
        internal static string DeltaI {
            get {
                return ResourceManager.GetString("DeltaI", resourceCulture);
            }
        }
        
        internal static string DeltaI_min {
            get {
                return ResourceManager.GetString("DeltaI_min", resourceCulture);
            }
        }
        
        internal static string Distribution_flow {
            get {
                return ResourceManager.GetString("Distribution_flow", resourceCulture);
            }
        }
        
        internal static string Distribution_matrix {
            get {
                return ResourceManager.GetString("Distribution_matrix", resourceCulture);
            }
        }
        
        internal static string ENT {
            get {
                return ResourceManager.GetString("ENT", resourceCulture);
            }
        }
        
        internal static string eph {
            get {
                return ResourceManager.GetString("eph", resourceCulture);
            }
        }
        
        internal static string Flow_diagram {
            get {
                return ResourceManager.GetString("Flow_diagram", resourceCulture);
            }
        }
        
        internal static string Geometry {
            get {
                return ResourceManager.GetString("Geometry", resourceCulture);
            }
        }
        
        internal static string In_approaches {
            get {
                return ResourceManager.GetString("In_approaches", resourceCulture);
            }
        }
        
        internal static string K {
            get {
                return ResourceManager.GetString("K", resourceCulture);
            }
        }
        
        internal static string K1 {
            get {
                return ResourceManager.GetString("K1", resourceCulture);
            }
        }
        
        internal static string Legend {
            get {
                return ResourceManager.GetString("Legend", resourceCulture);
            }
        }
        
        internal static string Lm {
            get {
                return ResourceManager.GetString("Lm", resourceCulture);
            }
        }
        
        internal static string Lm_m {
            get {
                return ResourceManager.GetString("Lm_m", resourceCulture);
            }
        }
        
        internal static string Lmax {
            get {
                return ResourceManager.GetString("Lmax", resourceCulture);
            }
        }
        
        internal static string Lmax_m {
            get {
                return ResourceManager.GetString("Lmax_m", resourceCulture);
            }
        }
        
        internal static string LOS {
            get {
                return ResourceManager.GetString("LOS", resourceCulture);
            }
        }
        
        internal static string No_ring {
            get {
                return ResourceManager.GetString("No_ring", resourceCulture);
            }
        }
        
        internal static string Out_approaches {
            get {
                return ResourceManager.GetString("Out_approaches", resourceCulture);
            }
        }
        
        internal static string Page {
            get {
                return ResourceManager.GetString("Page", resourceCulture);
            }
        }
        
        internal static string Print_preview {
            get {
                return ResourceManager.GetString("Print_preview", resourceCulture);
            }
        }
        
        internal static string Q_per_e {
            get {
                return ResourceManager.GetString("Q_per_e", resourceCulture);
            }
        }
        
        internal static string Q1e {
            get {
                return ResourceManager.GetString("Q1e", resourceCulture);
            }
        }
        
        internal static string Q1u {
            get {
                return ResourceManager.GetString("Q1u", resourceCulture);
            }
        }
        
        internal static string Qc {
            get {
                return ResourceManager.GetString("Qc", resourceCulture);
            }
        }
        
        internal static string Qd {
            get {
                return ResourceManager.GetString("Qd", resourceCulture);
            }
        }
        
        internal static string Qe {
            get {
                return ResourceManager.GetString("Qe", resourceCulture);
            }
        }
        
        internal static string Qe_k {
            get {
                return ResourceManager.GetString("Qe_k", resourceCulture);
            }
        }
        
        internal static string Qe_k_tot {
            get {
                return ResourceManager.GetString("Qe_k_tot", resourceCulture);
            }
        }
        
        internal static string Qu {
            get {
                return ResourceManager.GetString("Qu", resourceCulture);
            }
        }
        
        internal static string SEP {
            get {
                return ResourceManager.GetString("SEP", resourceCulture);
            }
        }
        
        internal static string Serial {
            get {
                return ResourceManager.GetString("Serial", resourceCulture);
            }
        }
        
        internal static string Service_level {
            get {
                return ResourceManager.GetString("Service_level", resourceCulture);
            }
        }
        
        internal static string Tm_s {
            get {
                return ResourceManager.GetString("Tm_s", resourceCulture);
            }
        }
        
        internal static string Total_capacity {
            get {
                return ResourceManager.GetString("Total_capacity", resourceCulture);
            }
        }
        
        internal static string Verify {
            get {
                return ResourceManager.GetString("Verify", resourceCulture);
            }
        }
        
        internal static string Verify_matrix {
            get {
                return ResourceManager.GetString("Verify_matrix", resourceCulture);
            }
        }
        
        internal static string Version {
            get {
                return ResourceManager.GetString("Version", resourceCulture);
            }
        }
        
        internal static string Wrong_number {
            get {
                return ResourceManager.GetString("Wrong_number", resourceCulture);
            }
        }
        
        internal static string X {
            get {
                return ResourceManager.GetString("X", resourceCulture);
            }
        }
    }
}
