/*
 * Holds one value of a dynamically typed datum: an integer type code plus separate text, integer,
 * real and boolean slots, each exposed as a plain get/set property.
 */
using System;

namespace Quatania.CDChart
{
    /// <summary>
    /// Classe di gestione di tipi dinamici di dato per le
    /// funzioni di libreria con IntPtr.
    /// </summary>
    public class ChartDataType
    {
        private int _type;
        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Text starts as an empty string, while the other slots start at zero or false.
        /// </summary>
        private string _text = "";
        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        private int _intVal;
        public int IntVal
        {
            get { return _intVal; }
            set { _intVal = value; }
        }

        private double _realVal;
        public double RealVal
        {
            get { return _realVal; }
            set { _realVal = value; }
        }

        private bool _booleanVal;
        public bool BooleanVal
        {
            get { return _booleanVal; }
            set { _booleanVal = value; }
        }

        public ChartDataType()
        {
        }
    }
}
