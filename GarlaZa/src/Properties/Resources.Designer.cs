namespace GarlaZa.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarlaZa.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static System.Drawing.Bitmap ListBox_Down {
            get {
                object obj = ResourceManager.GetObject("ListBox_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ListBox_Right {
            get {
                object obj = ResourceManager.GetObject("ListBox_Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ListBoxCounter_AllCounter {
            get {
                object obj = ResourceManager.GetObject("ListBoxCounter.AllCounter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ListBoxCounter_NGCounter {
            get {
                object obj = ResourceManager.GetObject("ListBoxCounter.NGCounter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ListBoxCounter_OKCounter {
            get {
                object obj = ResourceManager.GetObject("ListBoxCounter.OKCounter", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LoginForm_Password {
            get {
                object obj = ResourceManager.GetObject("LoginForm_Password", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap LoginForm_Username {
            get {
                object obj = ResourceManager.GetObject("LoginForm_Username", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MessageBoxButtons_Abort {
            get {
                return ResourceManager.GetString("MessageBoxButtons_Abort", resourceCulture);
            }
        }
        
        internal static string MessageBoxButtons_Cancel {
            get {
                return ResourceManager.GetString("MessageBoxButtons_Cancel", resourceCulture);
            }
        }
        
        internal static string MessageBoxButtons_Ignore {
            get {
                return ResourceManager.GetString("MessageBoxButtons_Ignore", resourceCulture);
            }
        }
        
        internal static string MessageBoxButtons_No {
            get {
                return ResourceManager.GetString("MessageBoxButtons_No", resourceCulture);
            }
        }
        
        internal static string MessageBoxButtons_OK {
            get {
                return ResourceManager.GetString("MessageBoxButtons_OK", resourceCulture);
            }
        }
        
        internal static string MessageBoxButtons_Retry {
            get {
                return ResourceManager.GetString("MessageBoxButtons_Retry", resourceCulture);
            }
        }
        
        internal static string MessageBoxButtons_Yes {
            get {
                return ResourceManager.GetString("MessageBoxButtons_Yes", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Tips_AsteriskZoom {
            get {
                object obj = ResourceManager.GetObject("Tips.AsteriskZoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_Error {
            get {
                object obj = ResourceManager.GetObject("Tips.Error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_ErrorZoom {
            get {
                object obj = ResourceManager.GetObject("Tips.ErrorZoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_ExclamationZoom {
            get {
                object obj = ResourceManager.GetObject("Tips.ExclamationZoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_InformationZoom {
            get {
                object obj = ResourceManager.GetObject("Tips.InformationZoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_Question {
            get {
                object obj = ResourceManager.GetObject("Tips.Question", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_QuestionZoom {
            get {
                object obj = ResourceManager.GetObject("Tips.QuestionZoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_Success {
            get {
                object obj = ResourceManager.GetObject("Tips.Success", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_Warning {
            get {
                object obj = ResourceManager.GetObject("Tips.Warning", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_WarningZoom {
            get {
                object obj = ResourceManager.GetObject("Tips.WarningZoom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Tips_ZoomMsgBG {
            get {
                object obj = ResourceManager.GetObject("Tips.ZoomMsgBG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
