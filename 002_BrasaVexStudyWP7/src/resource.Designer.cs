namespace BrasaVex.Study.WP7 {
    using global::System;
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class resource {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal resource() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BrasaVex.Study.WP7.resource", typeof(resource).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;?xml version=&quot;1.0&quot; encoding=&quot;utf-8&quot;?&gt;
        ///&lt;cyletra_config&gt;
        ///  &lt;classLength&gt;50&lt;/classLength&gt;
        ///  &lt;classStart&gt;
        ///    &lt;startTime&gt;08:00&lt;/startTime&gt;
        ///    &lt;startTime&gt;08:50&lt;/startTime&gt;
        ///    &lt;startTime&gt;09:50&lt;/startTime&gt;
        ///    &lt;startTime&gt;10:40&lt;/startTime&gt;
        ///    &lt;startTime&gt;11:30&lt;/startTime&gt;
        ///    &lt;startTime&gt;14:00&lt;/startTime&gt;
        ///    &lt;startTime&gt;14:50&lt;/startTime&gt;
        ///    &lt;startTime&gt;15:50&lt;/startTime&gt;
        ///    &lt;startTime&gt;16:40&lt;/startTime&gt;
        ///    &lt;startTime&gt;17:30&lt;/startTime&gt;
        ///  &lt;/classStart&gt;
        ///  &lt;keyWords&gt;
        ///    &lt;word&gt;103&lt;/word&gt;
        ///    &lt;word&gt;115&lt;/word&gt;
        ///    &lt;word&gt;106&lt;/word&gt;
        ///   [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string GTStudy {
            get {
                return ResourceManager.GetString("GTStudy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to &lt;?xml version=&quot;1.0&quot; encoding=&quot;utf-8&quot;?&gt;
        ///&lt;studyRooms&gt;
        ///  &lt;studyRoom&gt;
        ///    &lt;roomId&gt;101&lt;/roomId&gt;
        ///    &lt;class day=&quot;1&quot;&gt;
        ///      &lt;startTime&gt;1&lt;/startTime&gt;
        ///      &lt;endTime&gt;2&lt;/endTime&gt;
        ///    &lt;/class&gt;
        ///    &lt;class day=&quot;2&quot;&gt;
        ///      &lt;startTime&gt;1&lt;/startTime&gt;
        ///      &lt;endTime&gt;2&lt;/endTime&gt;
        ///      &lt;startTime&gt;9&lt;/startTime&gt;
        ///      &lt;endTime&gt;10&lt;/endTime&gt;
        ///    &lt;/class&gt;
        ///    &lt;class day=&quot;3&quot;&gt;
        ///      &lt;startTime&gt;1&lt;/startTime&gt;
        ///      &lt;endTime&gt;3&lt;/endTime&gt;
        ///      &lt;startTime&gt;9&lt;/startTime&gt;
        ///      &lt;endTime&gt;10&lt;/endTime&gt;
        ///    &lt;/class&gt;
        ///    &lt;class day=&quot;4&quot;&gt;
        ///      &lt;sta [rest of string was truncated]&quot;;.
        /// </summary>
        internal static string GTStudyRoom {
            get {
                return ResourceManager.GetString("GTStudyRoom", resourceCulture);
            }
        }
    }
}
