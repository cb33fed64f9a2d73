namespace CustomTreeListLib {
    /// <summary>
    /// A factory class to create custom tree list instance.
    /// </summary>
    public class TreeListFactory {
        // Hide default constructor.
        private TreeListFactory() { }

        #region Methods

        /// <summary>
        ///    Create a tree list instance.
        /// </summary>
        /// <returns>return value is <see cref="ITreeControlDotNET"/></returns>
        public static ITreeControlDotNET CreateTreeList() {
            // Each call returns a new control, and callers see it only through the interface.
            return new TreeControlDotNET();
        }

        #endregion
    }
}
