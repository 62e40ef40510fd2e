namespace PC2D
{
    /// <summary>
    /// Inside PC2D this name hides UnityEngine.Input, so code there must qualify Unity's class
    /// fully.
    /// </summary>
    public class Input
    {
        /// <summary>
        /// Horizontal axis defined in Unity's Input Manager.
        /// </summary>
        public const string HORIZONTAL  = "Horizontal";
        /// <summary>
        /// Vertical axis defined in Unity's Input Manager.
        /// </summary>
        public const string VERTICAL    = "Vertical";

        /// <summary>
        /// Jump axis defined in Unity's Input Manager.
        /// </summary>
        public const string JUMP        = "Jump";
        /// <summary>
        /// Dash axis defined in Unity's Input Manager.
        /// </summary>
        public const string DASH        = "Fire1";

    }
}
