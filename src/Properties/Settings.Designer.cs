namespace NumberPlaceMakerForm.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0." +
        "0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string HTMLFolderName {
            get {
                return ((string)(this["HTMLFolderName"]));
            }
            set {
                this["HTMLFolderName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Question")]
        public string HTMLQuestionName {
            get {
                return ((string)(this["HTMLQuestionName"]));
            }
            set {
                this["HTMLQuestionName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Answer")]
        public string HTMLAnswerName {
            get {
                return ((string)(this["HTMLAnswerName"]));
            }
            set {
                this["HTMLAnswerName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("QuestionAndAnswer")]
        public string HTMLQuestionAndAnswerName {
            get {
                return ((string)(this["HTMLQuestionAndAnswerName"]));
            }
            set {
                this["HTMLQuestionAndAnswerName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NumberPlaceData")]
        public string HTMLXMLName {
            get {
                return ((string)(this["HTMLXMLName"]));
            }
            set {
                this["HTMLXMLName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("index")]
        public string HTMLIndexName {
            get {
                return ((string)(this["HTMLIndexName"]));
            }
            set {
                this["HTMLIndexName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("4.0 beta")]
        public string ProgramVersion {
            get {
                return ((string)(this["ProgramVersion"]));
            }
            set {
                this["ProgramVersion"] = value;
            }
        }
    }
}
