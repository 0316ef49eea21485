namespace Autodesk.AutoCAD.Customization
{
        /// <summary>
        /// Pairs an internal member name with the label shown to the user.
        /// </summary>
        public struct BooleanCollectionItem
        {
            /// <summary>
            /// Internal name of the BooleanCollectionItem.
            /// </summary>
            public string memberName;

            /// <summary>
            /// Front end Display name of the BooleanCollectionItem.
            /// </summary>
            public string label;
        }
}
