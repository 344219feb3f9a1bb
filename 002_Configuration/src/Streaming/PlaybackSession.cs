/*
 * Exposes two Java objects to managed callers over JNI: a playback session that stores string
 * metadata labels and an asset, and an object that receives audio and video advertisement and
 * content events plus a stop call. Each public member converts its arguments into Java-friendly
 * forms and delegates to a private Native member. That member resolves its Java method ID on first
 * use, caches it in a static field, invokes the method on the instance's Handle, and frees every
 * local reference it created. Class references are resolved through class_ref and cached in
 * java_class_handle. The managed objects hold only the handle and these shared static caches,
 * while all label and asset state stays in the Java object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Android.OS;
using Android.Runtime;

namespace jalvoLio.Streaming {
    [Register ("com/jalvolio/streaming/PlaybackSession", DoNotGenerateAcw = true)]
    public sealed class PlaybackSession : global::jalvoLio.Utils.Cpp.CppJavaBinder, IPlaybackSession {
        /// <summary>
        /// Field ID of the Java static String array STANDARD_METADATA_LABELS. It stays IntPtr.Zero
        /// until StandardMetadataLabelsNative is first read and is reused after that.
        /// </summary>
        static IntPtr STANDARD_METADATA_LABELS_jfieldId;
        /// <summary>
        /// Cached JNI reference to the Java class. JNIEnv.FindClass fills it through class_ref on
        /// first use, so later lookups skip the class search.
        /// </summary>
        internal static IntPtr java_class_handle;
        /// <summary>
        /// Each id_ field caches one Java method ID. The suffix encodes the parameter types, so
        /// overloads such as getAsset() and getAsset(boolean) get separate slots. Each stays
        /// IntPtr.Zero until its member is first called.
        /// </summary>
        static IntPtr id_ctor;
        static IntPtr id_getAsset;
        static IntPtr id_getLabels;
        static IntPtr id_setLabels_Ljava_util_Map_;
        static IntPtr id_getPlaybackSessionId;
        static IntPtr id_containsLabel_Ljava_lang_String_;
        /// <summary>
        /// Static reference to the delegate handed to the Java runtime for destroyCppObject, so the
        /// callback stays reachable after GetDestroyCppObjectHandler creates it.
        /// </summary>
        static Delegate cb_destroyCppObject;
        static IntPtr id_destroyCppObject;
        static IntPtr id_getAsset_Z;
        static IntPtr id_getLabel_Ljava_lang_String_;
        static IntPtr id_removeLabel_Ljava_lang_String_;
        static IntPtr id_setAsset_Ljava_util_Map_;
        static IntPtr id_setAsset_Ljava_util_Map_Z;
        static IntPtr id_setLabel_Ljava_lang_String_Ljava_lang_String_;
        /// <summary>Gets the unique identifier of this playback session.</summary>
        public string PlaybackSessionId {
            get {
                // Each read performs a JNI call to the Java getter; the identifier is not cached
                // on the managed side.
                return PlaybackSessionIdNative;
            }
        }

        /// <summary>Gets or sets the collection of all the metadata labels.  When setting this property, all previously set metadata labels will be removed and cleared.</summary>
        public IReadOnlyDictionary<string, string> Labels {
            get {
                // Each read calls the Java getLabels method again and converts the returned map;
                // nothing is cached here.
                return LabelsNative.ToReadOnlyDictionary ();
            }
            set {
                // The read-only view is converted to an IDictionary because the native setter
                // marshals through JavaDictionary. The whole converted map then goes to Java
                // setLabels in one call.
                LabelsNative  = value.ToDictionary ();
            }
        }

        /// <summary>Gets the value for the specified metadata label.</summary>
        /// <remarks>
        /// <para>
        /// If the specified label does not exist then <c>null</c> is returned.
        /// </para>
        /// </remarks>
        /// <param name="labelName">The name of the metadata label to get.</param>
        public string GetLabel (string labelName)
        {
            // The name is turned into a Java string for the call, and a null Java result comes
            // back as a C# null, which is how a missing label appears.
            return GetLabelNative (labelName);
        }

        /// <summary>Sets the specified metadata label to the specified value.</summary>
        /// <remarks>
        /// <para>
        /// If the specified label does not have a value or is <c>null</c> then the playback session will treat it as if it doesn't exist and any previously set value for the label will be removed.
        /// </para>
        /// </remarks>
        /// <param name="labelName">The name of the metadata label to set.</param>
        /// <param name="labelValue">The value to assign to the metadata label.</param>
        public void SetLabel (string labelName, string labelValue)
        {
            // A null labelValue becomes a null Java string argument. The remarks describe that
            // case as removing the label.
            SetLabelNative (labelName, labelValue);
        }

        /// <summary>Checks whether or not the session contains a value for the specified metadata label.</summary>
        /// <remarks>
        /// <para>
        /// The session is considered to contain a metadata label if there is a value for the label other than <c>null</c>.
        /// </para>
        /// </remarks>
        /// <param name="labelName">The name of the metadata label to check for a value.</param>
        public bool ContainsLabel (string labelName)
        {
            // The name crosses as a Java string and the JNI boolean result is returned unchanged.
            return ContainsLabelNative (labelName);
        }

        /// <summary>Removes and clears the value set for the specified metadata label.</summary>
        /// <remarks>
        /// <para>
        /// If the specified metadata label does not have a value or does not exist then this method does nothing.
        /// </para>
        /// </remarks>
        /// <param name="labelName">The name of the metadata label to remove.</param>
        public void RemoveLabel (string labelName)
        {
            RemoveLabelNative (labelName);
        }

        /// <include file="../Documentation/managed/Streaming.xml" path="/docs/member[@name='Streaming.PlaybackSession/GetAsset']/*[self::summary or self::remarks]" />
        /// <include file="../Documentation/managed/Streaming.xml" path="/docs/member[@name='Streaming.PlaybackSession/GetAsset/Return']/*[self::return]" />
        public IAsset GetAsset ()
        {
            // Reads through the parameterless Java getAsset() overload. GetAssetNative(bool)
            // targets the separate getAsset(boolean) overload.
            return AssetNative;
        }

        /// <summary>Sets the asset of this playback session from the specified metadata.</summary>
        /// <param name="labels">The metadata for the asset to play.</param>
        public void SetAsset (IReadOnlyDictionary<string, string> labels)
        {
            // The metadata is converted to an IDictionary so SetAssetNative can build a Java Map
            // from it.
            SetAssetNative (labels.ToDictionary ());
        }

        /// <summary>Sets the asset of this playback session from the specified metadata.</summary>
        /// <param name="labels">The metadata for the asset to play.</param>
        /// <param name="loop">Whether or not the content is looped.</param>
        public void SetAsset (IReadOnlyDictionary<string, string> labels, bool loop)
        {
            // The loop flag is passed as the second JNI argument, after the converted map.
            SetAssetNative (labels.ToDictionary (), loop);
        }

        /// <summary>
        /// The Register attribute ties this property to the Java static field of the same name.
        /// </summary>
        [Register ("STANDARD_METADATA_LABELS")]
        static IList<string> StandardMetadataLabelsNative {
            get {
                // Only the field ID is cached; the array itself is read again from Java on every
                // access.
                if (STANDARD_METADATA_LABELS_jfieldId == IntPtr.Zero)
                    STANDARD_METADATA_LABELS_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "STANDARD_METADATA_LABELS", "[Ljava/lang/String;");
                // TransferLocalRef lets JavaArray take over and release the local reference
                // returned by GetStaticObjectField while it converts the String[] to a list.
                return Android.Runtime.JavaArray<string>.FromJniHandle (JNIEnv.GetStaticObjectField (class_ref, STANDARD_METADATA_LABELS_jfieldId), JniHandleOwnership.TransferLocalRef);
            }
        }

        internal static IntPtr class_ref {
            get {
                // FindClass stores the resolved class in java_class_handle through the ref
                // argument and returns that cached value on later calls.
                return JNIEnv.FindClass ("com/jalvolio/streaming/PlaybackSession", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType name the Java class and managed type this wrapper
        /// corresponds to. DestroyCppObject compares GetType() against ThresholdType.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (PlaybackSession); }
        }

        /// <summary>
        /// Wraps an existing Java object handle, with transfer stating whether the wrapper takes
        /// over the reference. GetObject&lt;PlaybackSession&gt; in n_DestroyCppObject relies on
        /// this form.
        /// </summary>
        protected PlaybackSession (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [Register (".ctor", "()V", "")]
        unsafe PlaybackSession () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // If a handle is already attached, the Java peer exists and no second Java object is
            // created.
            if (Handle != IntPtr.Zero)
                return;

            try {
                if (GetType () != typeof (PlaybackSession)) {
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "()V");
                    return;
                }
                // The no-argument Java constructor ID is looked up once and reused by later
                // constructions.
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
                // StartCreateInstance returns a local reference to the new Java object, and
                // SetHandle with TransferLocalRef takes ownership of it. FinishCreateInstance must
                // come after it because it works on the Handle just stored.
                SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
            } finally {
            }
        }

        Asset AssetNative {
            [Register ("getAsset", "()Lcom/jalvolio/streaming/Asset;", "GetGetAssetNativeHandler")]
            get {
                if (id_getAsset == IntPtr.Zero)
                    id_getAsset = JNIEnv.GetMethodID (class_ref, "getAsset", "()Lcom/jalvolio/streaming/Asset;");
                // GetObject wraps the returned reference as an Asset and takes over its local
                // reference, so no DeleteLocalRef is needed here.
                return global::Java.Lang.Object.GetObject<Asset> (JNIEnv.CallObjectMethod  (Handle, id_getAsset), JniHandleOwnership.TransferLocalRef);
            }
        }

        unsafe IDictionary<string, string> LabelsNative {
            [Register ("getLabels", "()Ljava/util/Map;", "GetGetLabelsNativeHandler")]
            get {
                if (id_getLabels == IntPtr.Zero)
                    id_getLabels = JNIEnv.GetMethodID (class_ref, "getLabels", "()Ljava/util/Map;");
                // The Java Map result is wrapped as a JavaDictionary that owns the returned local
                // reference.
                return Android.Runtime.JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getLabels), JniHandleOwnership.TransferLocalRef);
            }
            [Register ("setLabels", "(Ljava/util/Map;)V", "GetSetLabelsNative_Ljava_util_Map_Handler")]
            set {
                if (id_setLabels_Ljava_util_Map_ == IntPtr.Zero)
                    id_setLabels_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setLabels", "(Ljava/util/Map;)V");
                // ToLocalJniHandle builds a Java Map from the dictionary and returns a local
                // reference that this setter must delete.
                IntPtr native_value = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (value);
                try {
                    // The one-slot argument array lives on the stack; slot order must match the
                    // Java signature (Ljava/util/Map;)V.
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_value);
                    JNIEnv.CallVoidMethod  (Handle, id_setLabels_Ljava_util_Map_, __args);
                } finally {
                    // Running in finally releases the local reference even if the Java call
                    // throws, so repeated calls do not fill the JNI local reference table.
                    JNIEnv.DeleteLocalRef (native_value);
                    // Keeps value reachable until the Java call has finished with the map built
                    // from it.
                    GC.KeepAlive (value);
                }
            }
        }

        string PlaybackSessionIdNative {
            [Register ("getPlaybackSessionId", "()Ljava/lang/String;", "GetGetPlaybackSessionIdNativeHandler")]
            get {
                if (id_getPlaybackSessionId == IntPtr.Zero)
                    id_getPlaybackSessionId = JNIEnv.GetMethodID (class_ref, "getPlaybackSessionId", "()Ljava/lang/String;");
                // GetString converts the Java result to a C# string and releases the local
                // reference because of TransferLocalRef.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPlaybackSessionId), JniHandleOwnership.TransferLocalRef);
            }
        }

        [Register ("containsLabel", "(Ljava/lang/String;)Z", "")]
        unsafe bool ContainsLabelNative (string p0)
        {
            if (id_containsLabel_Ljava_lang_String_ == IntPtr.Zero)
                id_containsLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "containsLabel", "(Ljava/lang/String;)Z");
            // NewString creates a local reference for the label name that the finally block
            // deletes.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                // JNI returns a boolean, and true means the Java side reports a value for the
                // label.
                bool __ret = JNIEnv.CallBooleanMethod  (Handle, id_containsLabel_Ljava_lang_String_, __args);
                return __ret;
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }


        /// <summary>
        /// Returns the delegate registered for the Java native method destroyCppObject, creating it
        /// on first request. The Register attribute on DestroyCppObject names this method as its
        /// handler.
        /// </summary>
        static Delegate GetDestroyCppObjectHandler ()
        {
            if (cb_destroyCppObject == null)
                cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
            return cb_destroyCppObject;
        }

        /// <summary>
        /// Called from Java with the JNI environment and the Java object. GetObject with
        /// DoNotTransfer finds the managed wrapper without taking over that reference, then runs
        /// its DestroyCppObject.
        /// </summary>
        static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
        {
            global::Java.Lang.Object.GetObject<PlaybackSession> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyCppObject ();
        }

        [Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
        protected override void DestroyCppObject ()
        {
            // The method ID is resolved lazily, like every other call in this class.
            if (id_destroyCppObject == IntPtr.Zero)
                id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");

            // The runtime type is compared with ThresholdType. When they match, the Java
            // destroyCppObject method is invoked virtually on Handle.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_destroyCppObject);
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "destroyCppObject", "()V"));
        }


        [Register ("getAsset", "(Z)Lcom/jalvolio/streaming/Asset;", "")]
        unsafe Asset GetAssetNative (bool p0)
        {
            if (id_getAsset_Z == IntPtr.Zero)
                id_getAsset_Z = JNIEnv.GetMethodID (class_ref, "getAsset", "(Z)Lcom/jalvolio/streaming/Asset;");
            JValue* __args = stackalloc JValue [1];
            // p0 is packed as a JNI boolean, matching the (Z) parameter of getAsset(boolean).
            __args [0] = new JValue (p0);
            Asset __ret = global::Java.Lang.Object.GetObject<Asset> (JNIEnv.CallObjectMethod  (Handle, id_getAsset_Z, __args), JniHandleOwnership.TransferLocalRef);
            return __ret;
        }


        [Register ("getLabel", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        unsafe string GetLabelNative (string p0)
        {
            if (id_getLabel_Ljava_lang_String_ == IntPtr.Zero)
                id_getLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLabel", "(Ljava/lang/String;)Ljava/lang/String;");
            // The label name becomes a local Java string, released in finally after the call.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                // A null Java string result converts to null, which GetLabel passes straight to
                // its caller.
                string __ret = JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLabel_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
                return __ret;
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }


        [Register ("removeLabel", "(Ljava/lang/String;)V", "")]
        unsafe void RemoveLabelNative (string p0)
        {
            if (id_removeLabel_Ljava_lang_String_ == IntPtr.Zero)
                id_removeLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeLabel", "(Ljava/lang/String;)V");
            // The label name becomes a local Java string, released in finally whether or not
            // removeLabel throws.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                JNIEnv.CallVoidMethod  (Handle, id_removeLabel_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
            }
        }


        [Register ("setAsset", "(Ljava/util/Map;)V", "")]
        unsafe void SetAssetNative (IDictionary<string, string> p0)
        {
            if (id_setAsset_Ljava_util_Map_ == IntPtr.Zero)
                id_setAsset_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setAsset", "(Ljava/util/Map;)V");
            // Builds a Java Map from the dictionary, giving a local reference owned by this
            // method.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_p0);
                JNIEnv.CallVoidMethod  (Handle, id_setAsset_Ljava_util_Map_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                // Keeps p0 alive until the Java call has consumed the Map built from it.
                GC.KeepAlive (p0);
            }
        }


        /// <summary>
        /// Overload that adds the loop flag. It needs its own cached ID because JNI resolves
        /// methods by name plus signature.
        /// </summary>
        [Register ("setAsset", "(Ljava/util/Map;Z)V", "")]
        unsafe void SetAssetNative (IDictionary<string, string> p0, bool p1)
        {
            if (id_setAsset_Ljava_util_Map_Z == IntPtr.Zero)
                id_setAsset_Ljava_util_Map_Z = JNIEnv.GetMethodID (class_ref, "setAsset", "(Ljava/util/Map;Z)V");
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                // Two slots are filled, map first and boolean second, in the order of the
                // signature (Ljava/util/Map;Z)V.
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (p1);
                JNIEnv.CallVoidMethod  (Handle, id_setAsset_Ljava_util_Map_Z, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                GC.KeepAlive (p0);
            }
        }


        [Register ("setLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        unsafe void SetLabelNative (string p0, string p1)
        {
            if (id_setLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_setLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLabel", "(Ljava/lang/String;Ljava/lang/String;)V");
            // Both strings become Java local references before the call, and a null value yields a
            // null reference.
            IntPtr native_p0 = JNIEnv.NewString (p0);
            IntPtr native_p1 = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (native_p1);
                JNIEnv.CallVoidMethod  (Handle, id_setLabel_Ljava_lang_String_Ljava_lang_String_, __args);
            } finally {
                // Both local references are deleted in finally, so an exception from setLabel does
                // not leave them allocated.
                JNIEnv.DeleteLocalRef (native_p0);
                JNIEnv.DeleteLocalRef (native_p1);
            }
        }

    }

    /// <summary>
    /// Wrapper over a Java object that receives playback events. Each Play method forwards a
    /// metadata map and an integer type code, and Stop forwards with no arguments.
    /// </summary>
    [Register ("com/jalvolio/streaming/ReducedRequirementsStreamingAnalytics", DoNotGenerateAcw = true)]
    public sealed class ReducedRequirementsStreamingAnalytics : global::jalvoLio.Utils.Cpp.CppJavaBinder, IReducedRequirementsStreamingAnalytics {
        internal static IntPtr java_class_handle;
        static IntPtr id_ctor;
        static Delegate cb_destroyCppObject;
        static IntPtr id_destroyCppObject;
        /// <summary>
        /// Method ID caches, each resolved on the first call of its member and shared by all
        /// instances through the static fields.
        /// </summary>
        static IntPtr id_playAudioAdvertisement_Ljava_util_Map_I;
        static IntPtr id_playAudioContentPart_Ljava_util_Map_I;
        static IntPtr id_playVideoAdvertisement_Ljava_util_Map_I;
        static IntPtr id_playVideoContentPart_Ljava_util_Map_I;
        static IntPtr id_stop;
        /// <include file="../Documentation/managed/ReducedRequirementsStreamingAnalytics.xml" path="/docs/member[@name='Streaming.ReducedRequirementsStreamingAnalytics/PlayVideoAdvertisement/Description']/*[self::summary or self::remarks]" />
        public void PlayVideoAdvertisement (IReadOnlyDictionary<string, string> metadata, AdType adType)
        {
            // The enum is cast to its integer value, so a member with value 1 reaches Java as int
            // 1. The Java code receives only the number.
            PlayVideoAdvertisementNative (metadata.ToDictionary (), (int) adType);
        }

        /// <include file="../Documentation/managed/ReducedRequirementsStreamingAnalytics.xml" path="/docs/member[@name='Streaming.ReducedRequirementsStreamingAnalytics/PlayAudioAdvertisement/Documentation']/*[self::summary or self::remarks]" />
        public void PlayAudioAdvertisement (IReadOnlyDictionary<string, string> metadata, AdType adType)
        {
            // Same conversion as PlayVideoAdvertisement: the metadata becomes an IDictionary and
            // the AdType becomes its integer value.
            PlayAudioAdvertisementNative (metadata.ToDictionary (), (int) adType);
        }

        /// <include file="../Documentation/managed/ReducedRequirementsStreamingAnalytics.xml" path="/docs/member[@name='Streaming.ReducedRequirementsStreamingAnalytics/PlayVideoContentPart/Documentation']/*[self::summary or self::remarks]" />
        public void PlayVideoContentPart (IReadOnlyDictionary<string, string> metadata, ContentType contentType)
        {
            // ContentType is passed as its integer value in the same way, so the Java side sees
            // only the number.
            PlayVideoContentPartNative (metadata.ToDictionary (), (int) contentType);
        }

        /// <include file="../Documentation/managed/ReducedRequirementsStreamingAnalytics.xml" path="/docs/member[@name='Streaming.ReducedRequirementsStreamingAnalytics/PlayAudioContentPart/1']/*[self::summary or self::remarks]" />
        public void PlayAudioContentPart (IReadOnlyDictionary<string, string> metadata, ContentType contentType)
        {
            // The metadata becomes an IDictionary and the ContentType becomes its integer value
            // before the JNI call.
            PlayAudioContentPartNative (metadata.ToDictionary (), (int) contentType);
        }

        /// <include file="../Documentation/managed/ReducedRequirementsStreamingAnalytics.xml" path="/docs/member[@name='Streaming.ReducedRequirementsStreamingAnalytics/Stop']/*[self::summary or self::remarks]" />
        public void Stop ()
        {
            // Delegates to the Java stop method with no arguments.
            StopNative ();
        }

        internal static IntPtr class_ref {
            get {
                // The resolved class is cached in java_class_handle through the ref argument.
                return JNIEnv.FindClass ("com/jalvolio/streaming/ReducedRequirementsStreamingAnalytics", ref java_class_handle);
            }
        }

        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (ReducedRequirementsStreamingAnalytics); }
        }

        protected ReducedRequirementsStreamingAnalytics (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

        [Register (".ctor", "()V", "")]
        public unsafe ReducedRequirementsStreamingAnalytics () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle that is already set means the Java peer exists, so construction stops here.
            if (Handle != IntPtr.Zero)
                return;

            try {
                if (GetType () != typeof (ReducedRequirementsStreamingAnalytics)) {
                    SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
                    JNIEnv.FinishCreateInstance (Handle, "()V");
                    return;
                }
                if (id_ctor == IntPtr.Zero)
                    id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
                // Creates the Java object through the cached constructor ID, takes ownership of
                // its local reference, then finishes construction on the stored Handle.
                SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
            } finally {
            }
        }

        static Delegate GetDestroyCppObjectHandler ()
        {
            if (cb_destroyCppObject == null)
                cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
            return cb_destroyCppObject;
        }

        static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
        {
            // Resolves the managed wrapper for the Java object without taking over its reference,
            // then runs its DestroyCppObject.
            global::Java.Lang.Object.GetObject<ReducedRequirementsStreamingAnalytics> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyCppObject ();
        }

        [Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
        protected override void DestroyCppObject ()
        {
            if (id_destroyCppObject == IntPtr.Zero)
                id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");

            // When the runtime type matches ThresholdType, destroyCppObject is called virtually on
            // Handle.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod  (Handle, id_destroyCppObject);
            else
                JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "destroyCppObject", "()V"));
        }


        [Register ("playAudioAdvertisement", "(Ljava/util/Map;I)V", "")]
        unsafe void PlayAudioAdvertisementNative (IDictionary<string, string> p0, int p1)
        {
            if (id_playAudioAdvertisement_Ljava_util_Map_I == IntPtr.Zero)
                id_playAudioAdvertisement_Ljava_util_Map_I = JNIEnv.GetMethodID (class_ref, "playAudioAdvertisement", "(Ljava/util/Map;I)V");
            // The metadata map becomes a Java Map local reference, released in finally along with
            // a KeepAlive on p0.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                // The second slot carries the integer type code produced by the cast in the public
                // method.
                __args [1] = new JValue (p1);
                JNIEnv.CallVoidMethod  (Handle, id_playAudioAdvertisement_Ljava_util_Map_I, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                GC.KeepAlive (p0);
            }
        }


        [Register ("playAudioContentPart", "(Ljava/util/Map;I)V", "")]
        unsafe void PlayAudioContentPartNative (IDictionary<string, string> p0, int p1)
        {
            if (id_playAudioContentPart_Ljava_util_Map_I == IntPtr.Zero)
                id_playAudioContentPart_Ljava_util_Map_I = JNIEnv.GetMethodID (class_ref, "playAudioContentPart", "(Ljava/util/Map;I)V");
            // Same marshalling as the advertisement calls: the map goes in slot 0 and the integer
            // content type in slot 1, as the signature (Ljava/util/Map;I)V requires.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (p1);
                JNIEnv.CallVoidMethod  (Handle, id_playAudioContentPart_Ljava_util_Map_I, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                GC.KeepAlive (p0);
            }
        }


        [Register ("playVideoAdvertisement", "(Ljava/util/Map;I)V", "")]
        unsafe void PlayVideoAdvertisementNative (IDictionary<string, string> p0, int p1)
        {
            if (id_playVideoAdvertisement_Ljava_util_Map_I == IntPtr.Zero)
                id_playVideoAdvertisement_Ljava_util_Map_I = JNIEnv.GetMethodID (class_ref, "playVideoAdvertisement", "(Ljava/util/Map;I)V");
            // The local Map reference must outlive the call, so it is deleted only in finally.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (p1);
                JNIEnv.CallVoidMethod  (Handle, id_playVideoAdvertisement_Ljava_util_Map_I, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                GC.KeepAlive (p0);
            }
        }


        [Register ("playVideoContentPart", "(Ljava/util/Map;I)V", "")]
        unsafe void PlayVideoContentPartNative (IDictionary<string, string> p0, int p1)
        {
            if (id_playVideoContentPart_Ljava_util_Map_I == IntPtr.Zero)
                id_playVideoContentPart_Ljava_util_Map_I = JNIEnv.GetMethodID (class_ref, "playVideoContentPart", "(Ljava/util/Map;I)V");
            // The converted map and the content type code are passed in signature order, and the
            // finally block cleans up exactly as the other Play methods do.
            IntPtr native_p0 = Android.Runtime.JavaDictionary<string, string>.ToLocalJniHandle (p0);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_p0);
                __args [1] = new JValue (p1);
                JNIEnv.CallVoidMethod  (Handle, id_playVideoContentPart_Ljava_util_Map_I, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_p0);
                GC.KeepAlive (p0);
            }
        }


        [Register ("stop", "()V", "")]
        unsafe void StopNative ()
        {
            if (id_stop == IntPtr.Zero)
                id_stop = JNIEnv.GetMethodID (class_ref, "stop", "()V");
            // With no arguments there is no JValue array and no local reference to release.
            JNIEnv.CallVoidMethod  (Handle, id_stop);
        }

    }
}
