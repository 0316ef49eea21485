/*
 * Holds a single public object field and has no logic of its own.
 */
namespace Quatania.GenericForms
{
    class DataGridViewComboBoxColumnEditData
    {
        public object _editData;
    }
}
