namespace DustinHorne.Json.Examples {
    /// <summary>
    /// An enum for the type of dynamic instance to create.
    /// </summary>
    public enum JNObjectType {
        /// <summary>
        /// The base class object type.
        /// </summary>
        BaseClass = 0,

        /// <summary>
        /// The sub class type.
        /// </summary>
        SubClass = 1
    }
}
