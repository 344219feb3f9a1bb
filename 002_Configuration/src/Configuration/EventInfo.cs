/*
 * Managed binding over the Java class com/jalvolio/EventInfo, which exposes label and publisher
 * operations. Each public method forwards to a private Native method. That method looks up and
 * caches a JNI method ID on first use, turns string and dictionary arguments into Java local
 * references, and calls the Java method on Handle. It then converts the result back and deletes
 * the local references in a finally block. Dictionaries become IDictionary through
 * ReadOnlyDictionaryExt before they go to Java, and Java maps become IReadOnlyDictionary through
 * DictionaryExt when they come back. Java can call into the managed DestroyCppObject through its
 * registered handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Runtime;

namespace jalvoLio
{
    // Metadata.xml XPath class reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']"
    [global::Android.Runtime.Register("com/jalvolio/EventInfo", DoNotGenerateAcw=true)]
    public sealed class EventInfo : global::jalvoLio.Utils.Cpp.CppJavaBinder, global::jalvoLio.IEventInfo
    {
        #region Public API
        /// <summary>
        /// Like every public member of this class, this method only forwards to the Java object,
        /// and no argument is checked in managed code before the JNI call.
        /// </summary>
        public bool ContainsLabel (string labelName)
        {
            return ContainsLabelNative (labelName);
        }

        public bool ContainsPublisher (string publisherId)
        {
            return ContainsPublisherNative (publisherId);
        }

        public bool ContainsPublisherLabel (string publisherId, string labelName)
        {
            return ContainsPublisherLabelNative (publisherId, labelName);
        }

        public string GetLabel (string labelName)
        {
            return GetLabelNative (labelName);
        }

        /// <summary>
        /// LabelsNative wraps the map that Java returns, and DictionaryExt turns it into the
        /// read-only form that callers get.
        /// </summary>
        public IReadOnlyDictionary<string, string> GetLabels ()
        {
            return DictionaryExt.ToReadOnlyDictionary<string, string> (LabelsNative);
        }

        public string GetPublisherLabel (string publisherId, string labelName)
        {
            return GetPublisherLabelNative (publisherId, labelName);
        }

        /// <summary>
        /// Applies the same conversion as GetLabels to the map Java returns for one publisher id.
        /// </summary>
        public IReadOnlyDictionary<string, string> GetPublisherLabels (string publisherId)
        {
            return DictionaryExt.ToReadOnlyDictionary<string, string> (GetPublisherLabelsNative (publisherId));
        }

        public void RemoveAllLabels ()
        {
            RemoveAllLabelsNative ();
        }

        public void RemoveAllPublisherLabels (string publisherId)
        {
            RemoveAllPublisherLabelsNative (publisherId);
        }

        public void RemoveLabel (string labelName)
        {
            RemoveLabelNative (labelName);
        }

        public void RemovePublisher (string publisherId)
        {
            RemovePublisherNative (publisherId);
        }

        public void RemovePublisherLabel (string publisherId, string labelName)
        {
            RemovePublisherLabelNative (publisherId, labelName);
        }

        public void SetLabel (string labelName, string labelValue)
        {
            SetLabelNative (labelName, labelValue);
        }

        /// <summary>
        /// Goes through the LabelsNative setter, so the whole collection reaches Java in one
        /// setLabels call rather than one setLabel call per entry.
        /// </summary>
        public void SetLabels (IReadOnlyDictionary<string, string> labels)
        {
            LabelsNative = ReadOnlyDictionaryExt.ToDictionary<string, string> (labels);
        }

        public void SetPublisher (string publisherId)
        {
            SetPublisherNative (publisherId);
        }

        public void SetPublisherLabel (string publisherId, string labelName, string labelValue)
        {
            SetPublisherLabelNative (publisherId, labelName, labelValue);
        }

        public void SetPublisherLabels (string publisherId, IReadOnlyDictionary<string, string> labels)
        {
            // The read-only dictionary is turned into an IDictionary first, because
            // SetPublisherLabelsNative marshals only that type into a Java map.
            SetPublisherLabelsNative (publisherId, ReadOnlyDictionaryExt.ToDictionary<string, string> (labels));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Global class reference that JNIEnv.FindClass fills in on the first read of class_ref and
        /// that later reads reuse.
        /// </summary>
        internal static IntPtr java_class_handle;
        internal static IntPtr class_ref {
            get {
                // FindClass searches only while java_class_handle is still zero; after that it
                // returns the cached handle.
                return JNIEnv.FindClass ("com/jalvolio/EventInfo", ref java_class_handle);
            }
        }

        /// <summary>
        /// ThresholdClass and ThresholdType tell the base binding which Java class and managed type
        /// mark this binding level. DestroyCppObject compares against ThresholdType to choose
        /// between virtual and nonvirtual dispatch.
        /// </summary>
        protected override IntPtr ThresholdClass {
            get { return class_ref; }
        }

        protected override global::System.Type ThresholdType {
            get { return typeof (EventInfo); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Cached JNI ID of the no-argument Java constructor, looked up only when an exact
        /// EventInfo, not a subclass, is created.
        /// </summary>
        static IntPtr id_ctor;

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java instance; transfer says
        /// whether this wrapper takes over the given reference.
        /// </summary>
        protected EventInfo (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
        {
        }

        [Register (".ctor", "()V", "")]
        public EventInfo () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            // A handle is already present when the Java object was created first and this managed
            // peer is being attached to it, so no second Java object is made.
            if (Handle != IntPtr.Zero)
                return;
            
            // For a managed subclass, the Java object is created from the subclass's own generated
            // Java type rather than com/jalvolio/EventInfo, so that Java calls reach the managed
            // overrides.
            if (GetType () != typeof (EventInfo)) {
                SetHandle (
                        JNIEnv.StartCreateInstance (GetType (), "()V"),
                        JniHandleOwnership.TransferLocalRef);
                JNIEnv.FinishCreateInstance (Handle, "()V");
                return;
            }

            if (id_ctor == IntPtr.Zero)
                id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
            // StartCreateInstance allocates the object and FinishCreateInstance runs the
            // constructor. The handle is set between the two, so the managed peer is already bound
            // while the Java constructor runs.
            SetHandle (
                    JNIEnv.StartCreateInstance (class_ref, id_ctor),
                    JniHandleOwnership.TransferLocalRef);
            JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
        }
        #endregion


        #region Methods
        /// <summary>
        /// Method IDs for the Java getLabels and setLabels, each filled on the first use of its
        /// accessor. A race between threads only repeats the lookup, since both receive the same
        /// ID.
        /// </summary>
        static IntPtr id_getLabels;
        static IntPtr id_setLabels_Ljava_util_Map_;

        unsafe IDictionary<string, string> LabelsNative
        {
            // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='getLabels' and count(parameter)=0]"
            [Register ("getLabels", "()Ljava/util/Map;", "GetGetLabelsNativeHandler")]
            get {
                if (id_getLabels == IntPtr.Zero)
                    id_getLabels = JNIEnv.GetMethodID (class_ref, "getLabels", "()Ljava/util/Map;");
                // The returned local reference is handed to the JavaDictionary wrapper with
                // TransferLocalRef, so it is not deleted here.
                return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod (Handle, id_getLabels), JniHandleOwnership.TransferLocalRef);
            }
            // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='setLabels' and count(parameter)=1 and parameter[1][@type='java.util.Map']]"
            [Register ("setLabels", "(Ljava/util/Map;)V", "GetSetLabelsNative_Ljava_util_Map_Handler")]
            set {
                if (id_setLabels_Ljava_util_Map_ == IntPtr.Zero)
                    id_setLabels_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setLabels", "(Ljava/util/Map;)V");
                // Turns the managed dictionary into a Java map local reference, which must be
                // deleted once the call is done.
                IntPtr native_value = JavaDictionary<string, string>.ToLocalJniHandle (value);
                try {
                    // stackalloc keeps the JNI argument array on the stack, and it lives only as
                    // long as this call.
                    JValue* __args = stackalloc JValue [1];
                    __args [0] = new JValue (native_value);
                    JNIEnv.CallVoidMethod  (Handle, id_setLabels_Ljava_util_Map_, __args);
                } finally {
                    JNIEnv.DeleteLocalRef (native_value);
                    // Keeps value reachable until Java has finished with the map that was built
                    // from it.
                    GC.KeepAlive (value);
                }
            }
        }

        /// <summary>
        /// Uses the same lazy ID caching as the accessor above, where zero means the ID has not
        /// been looked up yet.
        /// </summary>
        static IntPtr id_containsLabel_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='containsLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("containsLabel", "(Ljava/lang/String;)Z", "")]
        unsafe bool ContainsLabelNative (string p0)
        {
            if (id_containsLabel_Ljava_lang_String_ == IntPtr.Zero)
                id_containsLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "containsLabel", "(Ljava/lang/String;)Z");
            // Java string local reference for the label name. The finally block releases it even
            // if the Java method throws, in which case the exception surfaces in managed code.
            IntPtr native_labelName = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_labelName);
                // The jboolean result is returned directly as a bool, and no managed state
                // changes.
                return JNIEnv.CallBooleanMethod  (Handle, id_containsLabel_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_labelName);
            }
        }

        static IntPtr id_containsPublisher_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='containsPublisher' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("containsPublisher", "(Ljava/lang/String;)Z", "")]
        unsafe bool ContainsPublisherNative (string p0)
        {
            if (id_containsPublisher_Ljava_lang_String_ == IntPtr.Zero)
                id_containsPublisher_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "containsPublisher", "(Ljava/lang/String;)Z");
            // Counterpart of ContainsLabelNative for a publisher id; its one string argument is
            // created and freed the same way.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_publisherId);
                return JNIEnv.CallBooleanMethod  (Handle, id_containsPublisher_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
            }
        }

        static IntPtr id_containsPublisherLabel_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='containsPublisherLabel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("containsPublisherLabel", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
        unsafe bool ContainsPublisherLabelNative (string p0, string p1)
        {
            if (id_containsPublisherLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_containsPublisherLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "containsPublisherLabel", "(Ljava/lang/String;Ljava/lang/String;)Z");
            // Both strings are created before the try block. Argument slots 0 and 1 follow the JNI
            // signature order, with the publisher id first and the label name second.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            IntPtr native_labelName = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_publisherId);
                __args [1] = new JValue (native_labelName);
                return JNIEnv.CallBooleanMethod  (Handle, id_containsPublisherLabel_Ljava_lang_String_Ljava_lang_String_, __args);
            } finally {
                // Each local reference is deleted separately. The Java call has returned by this
                // point, so neither reference is still in use.
                JNIEnv.DeleteLocalRef (native_publisherId);
                JNIEnv.DeleteLocalRef (native_labelName);
            }
        }

#pragma warning disable 0649
        /// <summary>
        /// The delegate is created once by GetDestroyCppObjectHandler and kept in this static
        /// field, so it stays alive for as long as Java may call it.
        /// </summary>
        static Delegate cb_destroyCppObject;
#pragma warning restore 0649
        static IntPtr id_destroyCppObject;

        static Delegate GetDestroyCppObjectHandler ()
        {
            // JNINativeWrapper.CreateDelegate wraps n_DestroyCppObject so that it can be invoked
            // from Java.
            if (cb_destroyCppObject == null)
                cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
            return cb_destroyCppObject;
        }

        static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
        {
            // Entry point when Java calls destroyCppObject. It finds or creates the managed peer
            // for native__this without taking over the reference, then runs the managed
            // DestroyCppObject.
            GetObject<EventInfo>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyCppObject ();
        }

        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='destroyCppObject' and count(parameter)=0]"
        [Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
        protected override void DestroyCppObject ()
        {
            if (id_destroyCppObject == IntPtr.Zero)
                id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");
            // An exact EventInfo uses a normal virtual call. For a subclass, a virtual call could
            // come back through its Java type into the managed override, so the nonvirtual call
            // runs the com/jalvolio/EventInfo implementation directly.
            if (GetType () == ThresholdType)
                JNIEnv.CallVoidMethod (Handle, id_destroyCppObject);
            else
                JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass,  "destroyCppObject", "()V"));
        }

        static IntPtr id_getLabel_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='getLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("getLabel", "(Ljava/lang/String;)Ljava/lang/String;", "")]
        unsafe string GetLabelNative (string p0)
        {
            if (id_getLabel_Ljava_lang_String_ == IntPtr.Zero)
                id_getLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getLabel", "(Ljava/lang/String;)Ljava/lang/String;");
            IntPtr native_labelName = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_labelName);
                // GetString takes over the returned local reference with TransferLocalRef and
                // converts it into a managed string, so only the argument needs deleting.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getLabel_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_labelName);
            }
        }

        static IntPtr id_getPublisherLabel_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='getPublisherLabel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("getPublisherLabel", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        unsafe string GetPublisherLabelNative (string p0, string p1)
        {
            if (id_getPublisherLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_getPublisherLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getPublisherLabel", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;");
            // The publisher id goes in slot 0 and the label name in slot 1, matching the Java
            // parameter order.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            IntPtr native_labelName = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_publisherId);
                __args [1] = new JValue (native_labelName);
                // Converts the result the same way as GetLabelNative, with the returned string
                // reference taken over rather than deleted.
                return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPublisherLabel_Ljava_lang_String_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
                JNIEnv.DeleteLocalRef (native_labelName);
            }
        }

        static IntPtr id_getPublisherLabels_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='getPublisherLabels' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("getPublisherLabels", "(Ljava/lang/String;)Ljava/util/Map;", "")]
        unsafe IDictionary<string, string> GetPublisherLabelsNative (string p0)
        {
            if (id_getPublisherLabels_Ljava_lang_String_ == IntPtr.Zero)
                id_getPublisherLabels_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getPublisherLabels", "(Ljava/lang/String;)Ljava/util/Map;");
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_publisherId);
                // The result map is wrapped rather than deleted, so only the argument string is
                // freed in the finally block.
                return JavaDictionary<string, string>.FromJniHandle (JNIEnv.CallObjectMethod  (Handle, id_getPublisherLabels_Ljava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
            }
        }

        static IntPtr id_removeAllLabels;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='removeAllLabels' and count(parameter)=0]"
        [Register ("removeAllLabels", "()V", "")]
        void RemoveAllLabelsNative ()
        {
            if (id_removeAllLabels == IntPtr.Zero)
                id_removeAllLabels = JNIEnv.GetMethodID (class_ref, "removeAllLabels", "()V");
            // This call takes no arguments, so no local references are created and no try/finally
            // block is needed.
            JNIEnv.CallVoidMethod (Handle, id_removeAllLabels);
        }

        static IntPtr id_removeAllPublisherLabels_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='removeAllPublisherLabels' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("removeAllPublisherLabels", "(Ljava/lang/String;)V", "")]
        unsafe void RemoveAllPublisherLabelsNative (string p0)
        {
            if (id_removeAllPublisherLabels_Ljava_lang_String_ == IntPtr.Zero)
                id_removeAllPublisherLabels_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeAllPublisherLabels", "(Ljava/lang/String;)V");
            // Publisher id string, released after the call whether or not the Java method
            // succeeded.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_publisherId);
                JNIEnv.CallVoidMethod  (Handle, id_removeAllPublisherLabels_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
            }
        }

        static IntPtr id_removeLabel_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='removeLabel' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("removeLabel", "(Ljava/lang/String;)V", "")]
        unsafe void RemoveLabelNative (string p0)
        {
            if (id_removeLabel_Ljava_lang_String_ == IntPtr.Zero)
                id_removeLabel_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removeLabel", "(Ljava/lang/String;)V");
            // Label name string, released in the finally block once removeLabel has returned.
            IntPtr native_labelName = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_labelName);
                JNIEnv.CallVoidMethod  (Handle, id_removeLabel_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_labelName);
            }
        }

        static IntPtr id_removePublisher_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='removePublisher' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("removePublisher", "(Ljava/lang/String;)V", "")]
        unsafe void RemovePublisherNative (string p0)
        {
            if (id_removePublisher_Ljava_lang_String_ == IntPtr.Zero)
                id_removePublisher_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removePublisher", "(Ljava/lang/String;)V");
            // Takes a single publisher id argument, handled like the other one-string calls.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_publisherId);
                JNIEnv.CallVoidMethod  (Handle, id_removePublisher_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
            }
        }

        static IntPtr id_removePublisherLabel_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='removePublisherLabel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("removePublisherLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        unsafe void RemovePublisherLabelNative (string p0, string p1)
        {
            if (id_removePublisherLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_removePublisherLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "removePublisherLabel", "(Ljava/lang/String;Ljava/lang/String;)V");
            // The publisher id is slot 0 and the label name is slot 1, the same order as in
            // GetPublisherLabelNative.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            IntPtr native_labelName = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_publisherId);
                __args [1] = new JValue (native_labelName);
                JNIEnv.CallVoidMethod  (Handle, id_removePublisherLabel_Ljava_lang_String_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
                JNIEnv.DeleteLocalRef (native_labelName);
            }
        }

        static IntPtr id_setLabel_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='setLabel' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
        [Register ("setLabel", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        unsafe void SetLabelNative (string p0, string p1)
        {
            if (id_setLabel_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_setLabel_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setLabel", "(Ljava/lang/String;Ljava/lang/String;)V");
            // The label name comes first and the value second, matching setLabel(String, String).
            IntPtr native_labelName = JNIEnv.NewString (p0);
            IntPtr native_labelValue = JNIEnv.NewString (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_labelName);
                __args [1] = new JValue (native_labelValue);
                JNIEnv.CallVoidMethod  (Handle, id_setLabel_Ljava_lang_String_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_labelName);
                JNIEnv.DeleteLocalRef (native_labelValue);
            }
        }

        static IntPtr id_setPublisher_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='setPublisher' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
        [Register ("setPublisher", "(Ljava/lang/String;)V", "")]
        unsafe void SetPublisherNative (string p0)
        {
            if (id_setPublisher_Ljava_lang_String_ == IntPtr.Zero)
                id_setPublisher_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPublisher", "(Ljava/lang/String;)V");
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            try {
                JValue* __args = stackalloc JValue [1];
                __args [0] = new JValue (native_publisherId);
                JNIEnv.CallVoidMethod  (Handle, id_setPublisher_Ljava_lang_String_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
            }
        }

        static IntPtr id_setPublisherLabel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='setPublisherLabel' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.String']]"
        [Register ("setPublisherLabel", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "")]
        unsafe void SetPublisherLabelNative (string p0, string p1, string p2)
        {
            if (id_setPublisherLabel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == IntPtr.Zero)
                id_setPublisherLabel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "setPublisherLabel", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V");
            // Three strings are created in parameter order: publisher id, label name, then label
            // value.
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            IntPtr native_labelName = JNIEnv.NewString (p1);
            IntPtr native_labelValue = JNIEnv.NewString (p2);
            try {
                JValue* __args = stackalloc JValue [3];
                __args [0] = new JValue (native_publisherId);
                __args [1] = new JValue (native_labelName);
                __args [2] = new JValue (native_labelValue);
                JNIEnv.CallVoidMethod  (Handle, id_setPublisherLabel_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_, __args);
            } finally {
                // All three references are released after the call, whether or not it succeeded.
                JNIEnv.DeleteLocalRef (native_publisherId);
                JNIEnv.DeleteLocalRef (native_labelName);
                JNIEnv.DeleteLocalRef (native_labelValue);
            }
        }

        static IntPtr id_setPublisherLabels_Ljava_lang_String_Ljava_util_Map_;
        // Metadata.xml XPath method reference: path="/api/package[@name='com.jalvolio']/class[@name='EventInfo']/method[@name='setPublisherLabels' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.util.Map']]"
        [Register ("setPublisherLabels", "(Ljava/lang/String;Ljava/util/Map;)V", "")]
        unsafe void SetPublisherLabelsNative (string p0, IDictionary<string, string> p1)
        {
            if (id_setPublisherLabels_Ljava_lang_String_Ljava_util_Map_ == IntPtr.Zero)
                id_setPublisherLabels_Ljava_lang_String_Ljava_util_Map_ = JNIEnv.GetMethodID (class_ref, "setPublisherLabels", "(Ljava/lang/String;Ljava/util/Map;)V");
            IntPtr native_publisherId = JNIEnv.NewString (p0);
            // Converted the same way as the value in the LabelsNative setter: a Java map local
            // reference that is deleted after the call.
            IntPtr native_labels = JavaDictionary<string, string>.ToLocalJniHandle (p1);
            try {
                JValue* __args = stackalloc JValue [2];
                __args [0] = new JValue (native_publisherId);
                __args [1] = new JValue (native_labels);
                JNIEnv.CallVoidMethod  (Handle, id_setPublisherLabels_Ljava_lang_String_Ljava_util_Map_, __args);
            } finally {
                JNIEnv.DeleteLocalRef (native_publisherId);
                JNIEnv.DeleteLocalRef (native_labels);
                // Serves the same purpose as in the LabelsNative setter: p1 stays reachable until
                // the Java call has returned.
                GC.KeepAlive (p1);
            }
        }
        #endregion
    }
}
