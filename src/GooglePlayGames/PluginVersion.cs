namespace GooglePlayGames
{
    public class PluginVersion
    {
        /// <summary>
        /// The GoogleCPP default version key. This is needed to
        /// trick sematic version white out, so the Plugin Version and source 
        /// code branch used to create this Android library can be indexed.  
        /// </summary>
        public const string VersionKeyCPP = "00911";
        /// <summary>
        /// These keys are strings, not numbers, so their leading zeros and the trailing letter of
        /// VersionKey27Patch are kept as written.
        /// </summary>
        public const string VersionKeyU5 = "00915";
        public const string VersionKey27Patch = "00927a";
        public const string VersionKeyJarResolver = "00928";
        public const string VersionKeyNativeCRM = "00930";
        
        public const string VersionKeyJNIStats = "00934";
        
        public const string VersionKeyJarResolverDLL = "00935";
        
        /// <summary>
        /// The version number.  This is a monotonically increasing number.
        /// </summary>
        public const int VersionInt = 2358;

        /// <summary>
        /// The version string in major/minor/build format.  This is 
        /// the official version number that should be referenced.
        /// Any other number is tracked as special meta data.
        /// </summary>
        public const string VersionString = "0.9.36";
                
        /// <summary>
        /// The version key.  This is used in conjuction with the Enhanced
        /// Logging to track individual builds in the wild.  This is auto incremented.
        /// </summary>
        public const string VersionKey = "00936";
        
        /// <summary>
        /// Minimum GmsCore version code this plugin works with.
        /// </summary>
        public const int MinGmsCoreVersionCode = 8487000;

        /// <summary>
        /// Version constraint on the Play services dependency, kept as text with a trailing plus
        /// rather than an exact version.
        /// </summary>
        public const string PlayServicesVersionConstraint = "9+";
    }
}
