namespace MultiChannelAnemomaster.Properties {
    using System;
    
    
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直します。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MultiChannelAnemomaster.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべてのリソース参照の
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string AppTitle {
            get {
                return ResourceManager.GetString("AppTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap ConnectionNA {
            get {
                object obj = ResourceManager.GetObject("ConnectionNA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap ConnectionNG {
            get {
                object obj = ResourceManager.GetObject("ConnectionNG", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap ConnectionOK {
            get {
                object obj = ResourceManager.GetObject("ConnectionOK", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Data_Header_CalibDate {
            get {
                return ResourceManager.GetString("Data_Header_CalibDate", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Data_Header_Connect {
            get {
                return ResourceManager.GetString("Data_Header_Connect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Data_Header_HUB {
            get {
                return ResourceManager.GetString("Data_Header_HUB", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Data_Header_ProbeNo {
            get {
                return ResourceManager.GetString("Data_Header_ProbeNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Data_Header_SerialNo {
            get {
                return ResourceManager.GetString("Data_Header_SerialNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string Data_Header_Type {
            get {
                return ResourceManager.GetString("Data_Header_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_FILTER {
            get {
                return ResourceManager.GetString("FILE_FILTER", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_OPEN {
            get {
                return ResourceManager.GetString("FILE_OPEN", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string FILE_SAVE {
            get {
                return ResourceManager.GetString("FILE_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string GraghXTitle {
            get {
                return ResourceManager.GetString("GraghXTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string GraphYTitle0 {
            get {
                return ResourceManager.GetString("GraphYTitle0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string GraphYTitle1 {
            get {
                return ResourceManager.GetString("GraphYTitle1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string HUnit1 {
            get {
                return ResourceManager.GetString("HUnit1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MEASURE_START {
            get {
                return ResourceManager.GetString("MEASURE_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MEASURE_STOP {
            get {
                return ResourceManager.GetString("MEASURE_STOP", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_CHECK {
            get {
                return ResourceManager.GetString("MSG_CONNECT_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_CHECK_TITLE {
            get {
                return ResourceManager.GetString("MSG_CONNECT_CHECK_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_COMPLETE {
            get {
                return ResourceManager.GetString("MSG_CONNECT_COMPLETE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_COMPLETE_TITLE {
            get {
                return ResourceManager.GetString("MSG_CONNECT_COMPLETE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_FAILED {
            get {
                return ResourceManager.GetString("MSG_CONNECT_FAILED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_FAILED_TITLE {
            get {
                return ResourceManager.GetString("MSG_CONNECT_FAILED_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_REQUEST {
            get {
                return ResourceManager.GetString("MSG_CONNECT_REQUEST", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_CONNECT_REQUEST_TITLE {
            get {
                return ResourceManager.GetString("MSG_CONNECT_REQUEST_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DEMOMODE_TITLE {
            get {
                return ResourceManager.GetString("MSG_DEMOMODE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DIFFERENT_VALUE {
            get {
                return ResourceManager.GetString("MSG_DIFFERENT_VALUE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_DISCONNECT {
            get {
                return ResourceManager.GetString("MSG_DISCONNECT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_ERROR_TITLE {
            get {
                return ResourceManager.GetString("MSG_ERROR_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EXIT {
            get {
                return ResourceManager.GetString("MSG_EXIT", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_EXIT_TITLE {
            get {
                return ResourceManager.GetString("MSG_EXIT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_LANConnect {
            get {
                return ResourceManager.GetString("MSG_LANConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MEASURE_END {
            get {
                return ResourceManager.GetString("MSG_MEASURE_END", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MEASURE_END_QUESTION {
            get {
                return ResourceManager.GetString("MSG_MEASURE_END_QUESTION", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MEASURE_END_QUESTION_TITLE {
            get {
                return ResourceManager.GetString("MSG_MEASURE_END_QUESTION_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MEASURE_END_TITLE {
            get {
                return ResourceManager.GetString("MSG_MEASURE_END_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MEASURE_START_ERROR {
            get {
                return ResourceManager.GetString("MSG_MEASURE_START_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MULTI_START {
            get {
                return ResourceManager.GetString("MSG_MULTI_START", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_MULTI_START_TITLE {
            get {
                return ResourceManager.GetString("MSG_MULTI_START_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_NON_CONNECT_ANALOG {
            get {
                return ResourceManager.GetString("MSG_NON_CONNECT_ANALOG", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_NON_CONNECT_TITLE {
            get {
                return ResourceManager.GetString("MSG_NON_CONNECT_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_OPEN_ERROR {
            get {
                return ResourceManager.GetString("MSG_OPEN_ERROR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_PORTOPEN_ERROR01 {
            get {
                return ResourceManager.GetString("MSG_PORTOPEN_ERROR01", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_PORTOPEN_ERROR02 {
            get {
                return ResourceManager.GetString("MSG_PORTOPEN_ERROR02", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SAVE {
            get {
                return ResourceManager.GetString("MSG_SAVE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SAVE_TITLE {
            get {
                return ResourceManager.GetString("MSG_SAVE_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SAVED {
            get {
                return ResourceManager.GetString("MSG_SAVED", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_SAVED_TITLE {
            get {
                return ResourceManager.GetString("MSG_SAVED_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_START_CHECK {
            get {
                return ResourceManager.GetString("MSG_START_CHECK", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_START_CHECK_TITLE {
            get {
                return ResourceManager.GetString("MSG_START_CHECK_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_START_DEMOMODE {
            get {
                return ResourceManager.GetString("MSG_START_DEMOMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_STOP_DEMOMODE {
            get {
                return ResourceManager.GetString("MSG_STOP_DEMOMODE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_USBConnect {
            get {
                return ResourceManager.GetString("MSG_USBConnect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_WARNING {
            get {
                return ResourceManager.GetString("MSG_WARNING", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string MSG_WARNING_TITLE {
            get {
                return ResourceManager.GetString("MSG_WARNING_TITLE", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.Drawing.Icon のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Icon MultiAnemo {
            get {
                object obj = ResourceManager.GetObject("MultiAnemo", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        /// <summary>
        ///   System.Drawing.Bitmap のローカライズされたリソースを検索します。
        /// </summary>
        public static System.Drawing.Bitmap Right {
            get {
                object obj = ResourceManager.GetObject("Right", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string ToolTip1 {
            get {
                return ResourceManager.GetString("ToolTip1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string ToolTip2 {
            get {
                return ResourceManager.GetString("ToolTip2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string ToolTip3 {
            get {
                return ResourceManager.GetString("ToolTip3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string ToolTip4 {
            get {
                return ResourceManager.GetString("ToolTip4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string TUnit1 {
            get {
                return ResourceManager.GetString("TUnit1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string TUnit2 {
            get {
                return ResourceManager.GetString("TUnit2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string VUnit1 {
            get {
                return ResourceManager.GetString("VUnit1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string VUnit2 {
            get {
                return ResourceManager.GetString("VUnit2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   System.String のローカライズされた文字列を検索します。
        /// </summary>
        public static string WarningMsg {
            get {
                return ResourceManager.GetString("WarningMsg", resourceCulture);
            }
        }
    }
}
