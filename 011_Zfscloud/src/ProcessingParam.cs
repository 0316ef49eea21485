/*
 * Holds the settings passed between the ZF dialog and later processing: a filter flag, a
 * georeferencing flag, three 3-element coordinate arrays for a station and two lasers, and the
 * IDizf object whose limits and sampling steps ParamForm edits. ProcParamFactory builds instances
 * and returns them as IProcessingParam, so callers see only the interface members. Each coordinate
 * setter writes one slot of its array (0 for X, 1 for Y, 2 for Z), and the matching getter reads
 * that slot back.
 */
using System;

namespace Zfscloud
{
    public class ProcessingParam : IProcessingParam
    {
        /// <summary>
        /// ParamForm sets this to 1 or 0; it stays 0 until a setter runs.
        /// </summary>
        private Int32 applyfilter;
        private Dizfs_namespaceMgd.IDizf zfsdata;
        private Int32 applygeoref;
        /// <summary>
        /// Each array is allocated here, so every coordinate starts at 0.0 and the getters never
        /// meet a null array.
        /// </summary>
        double[] sta=new double[3];
        double[] laser1=new double[3];
        double[] laser2=new double[3];

        public ProcessingParam(Dizfs_namespaceMgd.IDizf indata)
        {
            zfsdata = indata;
        }
        /// <summary>
        /// Leaves zfsdata null, so getIDizf returns null for objects built this way.
        /// </summary>
        public ProcessingParam()
        {
        }
        /// <summary>
        /// Returns the stored reference, so calls made through it, such as the form's Setmindist,
        /// act on the object passed to the constructor.
        /// </summary>
        public Dizfs_namespaceMgd.IDizf getIDizf()
        {
            return zfsdata;
        }
        /// <summary>
        /// The form writes 1 when filtering is checked and 0 when it is not.
        /// </summary>
        public void setApplyFilter(Int32 filt)
        {
            this.applyfilter = filt;
        }
        public Int32 getApplyFilter()
        {
            return applyfilter;
        }
        public void setApplyGeoref(Int32 p)
        {
            this.applygeoref=p;
        }

        public Int32 getApplyGeoref()
        {
            return applygeoref;
        }

        public void setStaX(double p)
        {
            sta[0] = p;
        }

        public void setStaY(double p)
        {
            sta[1]=p;
        }

        public void setStaZ(double p)
        {
            sta[2]=p;
        }

        public double getStaX()
        {
            return sta[0];
        }

        public double getStaY()
        {
            return sta[1];
        }

        public double getStaZ()
        {
            return sta[2];
        }
        public void setLaser1X(double p)
        {
            laser1[0] = p;
        }

        public void setLaser1Y(double p)
        {
            laser1[1] = p;
        }

        public void setLaser1Z(double p)
        {
            laser1[2] = p;
        }

        public double getLaser1X()
        {
            return laser1[0];
        }

        public double getLaser1Y()
        {
            return laser1[1];
        }

        public double getLaser1Z()
        {
            return laser1[2];
        }
        public void setLaser2X(double p)
        {
            laser2[0] = p;
        }

        public void setLaser2Y(double p)
        {
            laser2[1] = p;
        }

        public void setLaser2Z(double p)
        {
            laser2[2] = p;
        }

        public double getLaser2X()
        {
            return laser2[0];
        }

        public double getLaser2Y()
        {
            return laser2[1];
        }

        public double getLaser2Z()
        {
            return laser2[2];
        }

        /// <summary>
        /// These return the arrays themselves, so writes into the result change the stored
        /// coordinates; they are not declared in IProcessingParam, so they are reachable only
        /// through a ProcessingParam reference.
        /// </summary>
        public double[] getLaser1() { return laser1; }
        public double[] getLaser2() { return laser2; }
        public double[] getSta() { return sta; }
    }

    public static class ProcParamFactory
    {
        
        /// <summary>
        /// Each call returns a new ProcessingParam; ParamForm needs one built with the IDizf
        /// overload, since it reads every value through getIDizf.
        /// </summary>
        public static IProcessingParam getProcessingParam()
        {
            return new ProcessingParam();
        }
        public static IProcessingParam getProcessingParam(Dizfs_namespaceMgd.IDizf zfsdata)
        {
            return new ProcessingParam(zfsdata);
        }

    }

    /// <summary>
    /// Of these members, ParamForm calls only getIDizf and setApplyFilter.
    /// </summary>
    public interface IProcessingParam
    {
        Dizfs_namespaceMgd.IDizf getIDizf();
             
        void setApplyFilter(Int32 filt);
        Int32 getApplyFilter();

        void setApplyGeoref(Int32 p);
        Int32 getApplyGeoref();

        void setStaX(double p);
        void setStaY(double p);
        void setStaZ(double p);

        double getStaX();
        double getStaY();
        double getStaZ();

        void setLaser1X(double p);
        void setLaser1Y(double p);
        void setLaser1Z(double p);

        double getLaser1X();
        double getLaser1Y();
        double getLaser1Z();

        void setLaser2X(double p);
        void setLaser2Y(double p);
        void setLaser2Z(double p);

        double getLaser2X();
        double getLaser2Y();
        double getLaser2Z();


    }
}
