/*
 * Exposes Java classes to managed code through JNI. Vce wraps a Java class and reaches its static
 * and instance methods through method IDs that are looked up on first use and cached in static
 * fields. CppJavaBinder lets managed subclasses stand behind a Java class, and Java can call back
 * into them through registered handlers. ActivationListenerAdapter turns a listener interface call
 * into a managed delegate call. The wrappers resolve the Java class through class_ref, then the
 * method ID, then pack arguments into a stack-allocated JValue array, and they free any local
 * references they create in finally blocks.
 */
namespace jalvoLio {
  using System;
  using Android.Runtime;
  using Java.Interop;
  
  /// <summary>
  /// Binds Vce to the named Java class. DoNotGenerateAcw means no Java callable wrapper is emitted
  /// for it, so it only wraps Java instances that already exist.
  /// </summary>
  [global::Android.Runtime.RegisterAttribute("com/jalvolio/android/vce/Vce", DoNotGenerateAcw=true)]
  public class Vce : global::Java.Lang.Object {
    /// <summary>
    /// Global reference to the Java class, shared by all members of Vce. It stays zero until
    /// class_ref first looks the class up.
    /// </summary>
    internal static IntPtr java_class_handle;
    internal static IntPtr class_ref {
      get {
        // FindClass fills java_class_handle on the first call and returns the stored handle after
        // that, so the class lookup happens once.
        return JNIEnv.FindClass ("com/jalvolio/android/vce/Vce", ref java_class_handle);
      }
    }
    
    /// <summary>
    /// ThresholdClass and ThresholdType tell the base object which Java class and which managed
    /// type this wrapper stands for.
    /// </summary>
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }
    
    protected override global::System.Type ThresholdType {
      get { return typeof (Vce); }
    }
    
    /// <summary>
    /// Used when an existing Java reference is wrapped, for example by GetObject in
    /// GetSharedInstanceNative. transfer says whether this wrapper takes over the reference.
    /// </summary>
    protected Vce (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
    /// <summary>
    /// Each id_ field holds a JNI method ID that stays zero until its member first runs. That first
    /// call stores the ID, so later calls skip GetMethodID.
    /// </summary>
    static IntPtr id_getApiNumber;
    string ApiNumberNative {
      [global::Android.Runtime.RegisterAttribute("getApiNumber", "()Ljava/lang/String;", "GetGetApiNumberNativeHandler")]
      get {
        if (id_getApiNumber == IntPtr.Zero)
          id_getApiNumber = JNIEnv.GetMethodID (class_ref, "getApiNumber", "()Ljava/lang/String;");
        // CallObjectMethod returns a local reference to the Java string. With TransferLocalRef,
        // GetString converts it to a managed string and releases that reference.
        return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getApiNumber), JniHandleOwnership.TransferLocalRef);
      }
    }
    
    static IntPtr id_hasSharedInstance;
    /// <summary>
    /// Static properties call static Java methods on class_ref and need no instance, unlike
    /// ApiNumberNative, which calls through this object's Handle.
    /// </summary>
    static bool HasSharedInstanceNative {
      [global::Android.Runtime.RegisterAttribute("hasSharedInstance", "()Z", "GetHasSharedInstanceNativeHandler")]
      get {
        if (id_hasSharedInstance == IntPtr.Zero)
          id_hasSharedInstance = JNIEnv.GetStaticMethodID (class_ref, "hasSharedInstance", "()Z");
        return JNIEnv.CallStaticBooleanMethod  (class_ref, id_hasSharedInstance);
      }
    }
    
    static IntPtr id_isEnabled;
    static bool IsEnabledNative {
      [global::Android.Runtime.RegisterAttribute("isEnabled", "()Z", "GetIsEnabledNativeHandler")]
      get {
        if (id_isEnabled == IntPtr.Zero)
          id_isEnabled = JNIEnv.GetStaticMethodID (class_ref, "isEnabled", "()Z");
        return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isEnabled);
      }
    }
    
    static IntPtr id_isRunning;
    static bool IsRunningNative {
      [global::Android.Runtime.RegisterAttribute("isRunning", "()Z", "GetIsRunningNativeHandler")]
      get {
        if (id_isRunning == IntPtr.Zero)
          id_isRunning = JNIEnv.GetStaticMethodID (class_ref, "isRunning", "()Z");
        return JNIEnv.CallStaticBooleanMethod  (class_ref, id_isRunning);
      }
    }
    
    static IntPtr id_getPartnerIds;
    string PartnerIdsNative {
      [global::Android.Runtime.RegisterAttribute("getPartnerIds", "()Ljava/lang/String;", "GetGetPartnerIdsNativeHandler")]
      get {
        if (id_getPartnerIds == IntPtr.Zero)
          id_getPartnerIds = JNIEnv.GetMethodID (class_ref, "getPartnerIds", "()Ljava/lang/String;");
        return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPartnerIds), JniHandleOwnership.TransferLocalRef);
      }
    }
    
    static IntPtr id_getPublisherIds;
    string PublisherIdsNative {
      [global::Android.Runtime.RegisterAttribute("getPublisherIds", "()Ljava/lang/String;", "GetGetPublisherIdsNativeHandler")]
      get {
        if (id_getPublisherIds == IntPtr.Zero)
          id_getPublisherIds = JNIEnv.GetMethodID (class_ref, "getPublisherIds", "()Ljava/lang/String;");
        return JNIEnv.GetString (JNIEnv.CallObjectMethod  (Handle, id_getPublisherIds), JniHandleOwnership.TransferLocalRef);
      }
    }
    
    static IntPtr id_getSdkVersion;
    static string SdkVersionNative {
      [global::Android.Runtime.RegisterAttribute("getSdkVersion", "()Ljava/lang/String;", "GetGetSdkVersionNativeHandler")]
      get {
        if (id_getSdkVersion == IntPtr.Zero)
          id_getSdkVersion = JNIEnv.GetStaticMethodID (class_ref, "getSdkVersion", "()Ljava/lang/String;");
        // Static variant: the string comes from CallStaticObjectMethod on the class, not from an
        // instance.
        return JNIEnv.GetString (JNIEnv.CallStaticObjectMethod  (class_ref, id_getSdkVersion), JniHandleOwnership.TransferLocalRef);
      }
    }
    
    static IntPtr id_addPartnerId_Ljava_lang_String_;
    [global::Android.Runtime.RegisterAttribute("addPartnerId", "(Ljava/lang/String;)V", "")]
    unsafe void AddPartnerIdNative (string? p0)
    {
      if (id_addPartnerId_Ljava_lang_String_ == IntPtr.Zero)
        id_addPartnerId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addPartnerId", "(Ljava/lang/String;)V");
      // NewString makes a local Java string reference that has to be deleted after the call. The
      // finally block deletes it even when the Java method throws.
      IntPtr native_p0 = JNIEnv.NewString (p0);
      try {
        // stackalloc puts the one-element argument array on the stack, so nothing has to be freed
        // for it afterwards.
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (native_p0);
        JNIEnv.CallVoidMethod  (Handle, id_addPartnerId_Ljava_lang_String_, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    static IntPtr id_addPublisherId_Ljava_lang_String_;
    [global::Android.Runtime.RegisterAttribute("addPublisherId", "(Ljava/lang/String;)V", "")]
    unsafe void AddPublisherIdNative (string? p0)
    {
      if (id_addPublisherId_Ljava_lang_String_ == IntPtr.Zero)
        id_addPublisherId_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "addPublisherId", "(Ljava/lang/String;)V");
      IntPtr native_p0 = JNIEnv.NewString (p0);
      try {
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (native_p0);
        JNIEnv.CallVoidMethod  (Handle, id_addPublisherId_Ljava_lang_String_, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    static IntPtr id_disable;
    [global::Android.Runtime.RegisterAttribute("disable", "()V", "")]
    internal static void DisableNative ()
    {
      // Resolved with GetStaticMethodID because disable is called on the class, through
      // CallStaticVoidMethod, and not on an instance.
      if (id_disable == IntPtr.Zero)
        id_disable = JNIEnv.GetStaticMethodID (class_ref, "disable", "()V");
      JNIEnv.CallStaticVoidMethod  (class_ref, id_disable);
    }
    
    static IntPtr id_discoverAndTrackAdClassNames_arrayLjava_lang_String_;
    [global::Android.Runtime.RegisterAttribute("discoverAndTrackAdClassNames", "([Ljava/lang/String;)V", "")]
    unsafe void DiscoverAndTrackAdClassNamesNative (string?[]? p0)
    {
      if (id_discoverAndTrackAdClassNames_arrayLjava_lang_String_ == IntPtr.Zero)
        id_discoverAndTrackAdClassNames_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "discoverAndTrackAdClassNames", "([Ljava/lang/String;)V");
      // The managed string array is copied into a new Java array, and that array's local reference
      // is passed as the single argument.
      IntPtr native_p0 = JNIEnv.NewArray (p0);
      try {
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (native_p0);
        JNIEnv.CallVoidMethod  (Handle, id_discoverAndTrackAdClassNames_arrayLjava_lang_String_, __args);
      } finally {
        // After the call the Java array's contents are copied back into p0, so element changes
        // made on the Java side show up in the managed array. When p0 is null, the copy-back and
        // the release of the local reference are skipped.
        if (p0 != null) {
          JNIEnv.CopyArray (native_p0, p0);
          JNIEnv.DeleteLocalRef (native_p0);
          // Keeps p0 reachable until the copy-back has finished.
          GC.KeepAlive (p0);
        }
      }
    }
    
    static IntPtr id_discoverAndTrackAdClassNames_arrayLjava_lang_String_Z;
    [global::Android.Runtime.RegisterAttribute("discoverAndTrackAdClassNames", "([Ljava/lang/String;Z)V", "")]
    unsafe void DiscoverAndTrackAdClassNamesNative (string?[]? p0, bool p1)
    {
      if (id_discoverAndTrackAdClassNames_arrayLjava_lang_String_Z == IntPtr.Zero)
        id_discoverAndTrackAdClassNames_arrayLjava_lang_String_Z = JNIEnv.GetMethodID (class_ref, "discoverAndTrackAdClassNames", "([Ljava/lang/String;Z)V");
      IntPtr native_p0 = JNIEnv.NewArray (p0);
      try {
        // Two slots, filled in the order of the Java signature ([Ljava/lang/String;Z): first the
        // array reference, then the flag.
        JValue* __args = stackalloc JValue [2];
        __args [0] = new JValue (native_p0);
        __args [1] = new JValue (p1);
        JNIEnv.CallVoidMethod  (Handle, id_discoverAndTrackAdClassNames_arrayLjava_lang_String_Z, __args);
      } finally {
        if (p0 != null) {
          JNIEnv.CopyArray (native_p0, p0);
          JNIEnv.DeleteLocalRef (native_p0);
          GC.KeepAlive (p0);
        }
      }
    }
    
    static IntPtr id_discoverAndTrackAds;
    [global::Android.Runtime.RegisterAttribute("discoverAndTrackAds", "()V", "")]
    void DiscoverAndTrackAdsNative ()
    {
      if (id_discoverAndTrackAds == IntPtr.Zero)
        id_discoverAndTrackAds = JNIEnv.GetMethodID (class_ref, "discoverAndTrackAds", "()V");
      // With no arguments, the CallVoidMethod overload without a JValue array is used and nothing
      // is allocated.
      JNIEnv.CallVoidMethod  (Handle, id_discoverAndTrackAds);
    }
    
    static IntPtr id_discoverAndTrackAds_Z;
    [global::Android.Runtime.RegisterAttribute("discoverAndTrackAds", "(Z)V", "")]
    unsafe void DiscoverAndTrackAdsNative (bool p0)
    {
      if (id_discoverAndTrackAds_Z == IntPtr.Zero)
        id_discoverAndTrackAds_Z = JNIEnv.GetMethodID (class_ref, "discoverAndTrackAds", "(Z)V");
      JValue* __args = stackalloc JValue [1];
      // A bool goes straight into a JValue. No local reference is made, so no finally block is
      // needed.
      __args [0] = new JValue (p0);
      JNIEnv.CallVoidMethod  (Handle, id_discoverAndTrackAds_Z, __args);
    }
    
    static IntPtr id_getSharedInstance_Landroid_content_Context_;
    [global::Android.Runtime.RegisterAttribute("getSharedInstance", "(Landroid/content/Context;)Lcom/jalvolio/android/vce/Vce;", "")]
    unsafe static Vce? GetSharedInstanceNative (global::Android.Content.Context? p0)
    {
      if (id_getSharedInstance_Landroid_content_Context_ == IntPtr.Zero)
        id_getSharedInstance_Landroid_content_Context_ = JNIEnv.GetStaticMethodID (class_ref, "getSharedInstance", "(Landroid/content/Context;)Lcom/jalvolio/android/vce/Vce;");
      JValue* __args = stackalloc JValue [1];
      // The Context peer is passed by its existing Java handle, so no new local reference is
      // created for it.
      __args [0] = new JValue (p0);
      // GetObject wraps the returned local reference with TransferLocalRef, so the wrapper owns
      // that reference.
      global::jalvoLio.Vce __ret = global::Java.Lang.Object.GetObject<global::jalvoLio.Vce> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getSharedInstance_Landroid_content_Context_, __args), JniHandleOwnership.TransferLocalRef);
      // Keeps the Context peer alive until the static call has returned, since only its raw handle
      // went into the argument array.
      GC.KeepAlive (p0);
      return __ret;
    }
    
    static IntPtr id_manualTrack;
    [global::Android.Runtime.RegisterAttribute("manualTrack", "()V", "")]
    void ManualTrackNative ()
    {
      if (id_manualTrack == IntPtr.Zero)
        id_manualTrack = JNIEnv.GetMethodID (class_ref, "manualTrack", "()V");
      JNIEnv.CallVoidMethod  (Handle, id_manualTrack);
    }
    
    static IntPtr id_nativeTrack;
    [global::Android.Runtime.RegisterAttribute("nativeTrack", "()V", "")]
    void NativeTrackNative ()
    {
      if (id_nativeTrack == IntPtr.Zero)
        id_nativeTrack = JNIEnv.GetMethodID (class_ref, "nativeTrack", "()V");
      JNIEnv.CallVoidMethod  (Handle, id_nativeTrack);
    }
    
    static IntPtr id_stopTrackingNativeView_Landroid_view_View_;
    [global::Android.Runtime.RegisterAttribute("stopTrackingNativeView", "(Landroid/view/View;)V", "")]
    unsafe void StopTrackingNativeViewNative (global::Android.Views.View? p0)
    {
      if (id_stopTrackingNativeView_Landroid_view_View_ == IntPtr.Zero)
        id_stopTrackingNativeView_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "stopTrackingNativeView", "(Landroid/view/View;)V");
      JValue* __args = stackalloc JValue [1];
      // The View is passed by its own handle. GC.KeepAlive afterwards stops the peer from being
      // collected while Java is still using that handle.
      __args [0] = new JValue (p0);
      JNIEnv.CallVoidMethod  (Handle, id_stopTrackingNativeView_Landroid_view_View_, __args);
      GC.KeepAlive (p0);
    }
    
    static IntPtr id_trackAdView_Landroid_view_View_;
    [global::Android.Runtime.RegisterAttribute("trackAdView", "(Landroid/view/View;)V", "")]
    unsafe void TrackAdViewNative (global::Android.Views.View? p0)
    {
      if (id_trackAdView_Landroid_view_View_ == IntPtr.Zero)
        id_trackAdView_Landroid_view_View_ = JNIEnv.GetMethodID (class_ref, "trackAdView", "(Landroid/view/View;)V");
      JValue* __args = stackalloc JValue [1];
      __args [0] = new JValue (p0);
      JNIEnv.CallVoidMethod  (Handle, id_trackAdView_Landroid_view_View_, __args);
      GC.KeepAlive (p0);
    }
    
    static IntPtr id_trackAdView_Landroid_view_View_Z;
    [global::Android.Runtime.RegisterAttribute("trackAdView", "(Landroid/view/View;Z)V", "")]
    unsafe void TrackAdViewNative (global::Android.Views.View? p0, bool p1)
    {
      if (id_trackAdView_Landroid_view_View_Z == IntPtr.Zero)
        id_trackAdView_Landroid_view_View_Z = JNIEnv.GetMethodID (class_ref, "trackAdView", "(Landroid/view/View;Z)V");
      JValue* __args = stackalloc JValue [2];
      __args [0] = new JValue (p0);
      __args [1] = new JValue (p1);
      JNIEnv.CallVoidMethod  (Handle, id_trackAdView_Landroid_view_View_Z, __args);
      GC.KeepAlive (p0);
    }
    
    static IntPtr id_trackAdViewArray_arrayLandroid_view_View_;
    [global::Android.Runtime.RegisterAttribute("trackAdViewArray", "([Landroid/view/View;)V", "")]
    unsafe void TrackAdViewArrayNative (global::Android.Views.View?[]? p0)
    {
      if (id_trackAdViewArray_arrayLandroid_view_View_ == IntPtr.Zero)
        id_trackAdViewArray_arrayLandroid_view_View_ = JNIEnv.GetMethodID (class_ref, "trackAdViewArray", "([Landroid/view/View;)V");
      // Same array handling as the string overloads: a Java View array is built from p0 and, when
      // p0 is not null, read back into p0 after the call.
      IntPtr native_p0 = JNIEnv.NewArray (p0);
      try {
        JValue* __args = stackalloc JValue [1];
        __args [0] = new JValue (native_p0);
        JNIEnv.CallVoidMethod  (Handle, id_trackAdViewArray_arrayLandroid_view_View_, __args);
      } finally {
        if (p0 != null) {
          JNIEnv.CopyArray (native_p0, p0);
          JNIEnv.DeleteLocalRef (native_p0);
          GC.KeepAlive (p0);
        }
      }
    }
    
    static IntPtr id_trackAdViewArray_arrayLandroid_view_View_Z;
    [global::Android.Runtime.RegisterAttribute("trackAdViewArray", "([Landroid/view/View;Z)V", "")]
    unsafe void TrackAdViewArrayNative (global::Android.Views.View?[]? p0, bool p1)
    {
      if (id_trackAdViewArray_arrayLandroid_view_View_Z == IntPtr.Zero)
        id_trackAdViewArray_arrayLandroid_view_View_Z = JNIEnv.GetMethodID (class_ref, "trackAdViewArray", "([Landroid/view/View;Z)V");
      IntPtr native_p0 = JNIEnv.NewArray (p0);
      try {
        JValue* __args = stackalloc JValue [2];
        __args [0] = new JValue (native_p0);
        __args [1] = new JValue (p1);
        JNIEnv.CallVoidMethod  (Handle, id_trackAdViewArray_arrayLandroid_view_View_Z, __args);
      } finally {
        if (p0 != null) {
          JNIEnv.CopyArray (native_p0, p0);
          JNIEnv.DeleteLocalRef (native_p0);
          GC.KeepAlive (p0);
        }
      }
    }
    
    static IntPtr id_trackNativeView_Landroid_view_View_Ljava_lang_String_;
    [global::Android.Runtime.RegisterAttribute("trackNativeView", "(Landroid/view/View;Ljava/lang/String;)V", "")]
    unsafe void TrackNativeViewNative (global::Android.Views.View? p0, string? p1)
    {
      if (id_trackNativeView_Landroid_view_View_Ljava_lang_String_ == IntPtr.Zero)
        id_trackNativeView_Landroid_view_View_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "trackNativeView", "(Landroid/view/View;Ljava/lang/String;)V");
      // Only p1 needs a new local reference because p0 already has a Java handle. The finally
      // block therefore frees native_p1 and only keeps p0 alive.
      IntPtr native_p1 = JNIEnv.NewString (p1);
      try {
        JValue* __args = stackalloc JValue [2];
        __args [0] = new JValue (p0);
        __args [1] = new JValue (native_p1);
        JNIEnv.CallVoidMethod  (Handle, id_trackNativeView_Landroid_view_View_Ljava_lang_String_, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p1);
        GC.KeepAlive (p0);
      }
    }
    
    static IntPtr id_trackNativeView_Landroid_view_View_Ljava_lang_String_Ljava_lang_String_Ljava_util_HashMap_;
    [global::Android.Runtime.RegisterAttribute("trackNativeView", "(Landroid/view/View;Ljava/lang/String;Ljava/lang/String;Ljava/util/HashMap;)V", "")]
    unsafe void TrackNativeViewNative (global::Android.Views.View? p0, string? p1, string? p2, global::System.Collections.Generic.IDictionary<string, string>? p3)
    {
      if (id_trackNativeView_Landroid_view_View_Ljava_lang_String_Ljava_lang_String_Ljava_util_HashMap_ == IntPtr.Zero)
        id_trackNativeView_Landroid_view_View_Ljava_lang_String_Ljava_lang_String_Ljava_util_HashMap_ = JNIEnv.GetMethodID (class_ref, "trackNativeView", "(Landroid/view/View;Ljava/lang/String;Ljava/lang/String;Ljava/util/HashMap;)V");
      IntPtr native_p1 = JNIEnv.NewString (p1);
      IntPtr native_p2 = JNIEnv.NewString (p2);
      // The dictionary is converted into a Java map and passed as a local reference. The finally
      // block deletes that reference along with the two string references.
      IntPtr native_p3 = JavaDictionary<string, string>.ToLocalJniHandle (p3);
      try {
        JValue* __args = stackalloc JValue [4];
        __args [0] = new JValue (p0);
        __args [1] = new JValue (native_p1);
        __args [2] = new JValue (native_p2);
        __args [3] = new JValue (native_p3);
        JNIEnv.CallVoidMethod  (Handle, id_trackNativeView_Landroid_view_View_Ljava_lang_String_Ljava_lang_String_Ljava_util_HashMap_, __args);
      } finally {
        JNIEnv.DeleteLocalRef (native_p1);
        JNIEnv.DeleteLocalRef (native_p2);
        JNIEnv.DeleteLocalRef (native_p3);
        GC.KeepAlive (p0);
        // The View and the dictionary both stay reachable until after the Java call and the
        // cleanup.
        GC.KeepAlive (p3);
      }
    }
    
  }
}
namespace jalvoLio.Utils.Cpp {
  using System;
  using Android.Runtime;
  using Java.Interop;
  
  /// <summary>
  /// Abstract managed peer for a Java class. Managed subclasses implement DestroyCppObject, and
  /// Java reaches their overrides through the handler methods registered below.
  /// </summary>
  [global::Android.Runtime.RegisterAttribute("com/jalvolio/util/cpp/CppJavaBinder", DoNotGenerateAcw=true)]
  public abstract class CppJavaBinder : global::Java.Lang.Object {
    internal static IntPtr java_class_handle;
    internal static IntPtr class_ref {
      get {
        return JNIEnv.FindClass ("com/jalvolio/util/cpp/CppJavaBinder", ref java_class_handle);
      }
    }
    
    protected override IntPtr ThresholdClass {
      get { return class_ref; }
    }
    
    protected override global::System.Type ThresholdType {
      get { return typeof (CppJavaBinder); }
    }
    
    protected CppJavaBinder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
    
    static IntPtr id_ctor;
    [global::Android.Runtime.RegisterAttribute(".ctor", "()V", "")]
    public CppJavaBinder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
    {
      // A non-zero Handle means the Java object already exists, so the constructor must not create
      // a second one.
      if (Handle != IntPtr.Zero)
        return;
      
      try {
        // For a managed subclass, the Java object is created from the subclass's own Java type, so
        // calls made from Java land in the managed overrides.
        if (GetType () != typeof (CppJavaBinder)) {
          SetHandle (
              JNIEnv.StartCreateInstance (GetType (), "()V"), 
              JniHandleOwnership.TransferLocalRef);
          // FinishCreateInstance runs the Java constructor after SetHandle has attached the new
          // object to this peer.
          JNIEnv.FinishCreateInstance (Handle, "()V");
          return;
        }
        // Otherwise the class's own <init>()V is called directly, with its method ID cached like
        // the others.
        if (id_ctor == IntPtr.Zero)
          id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
        SetHandle (
            JNIEnv.StartCreateInstance (class_ref, id_ctor), 
            JniHandleOwnership.TransferLocalRef);
        JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
      } finally {
      }
    }
    
    /// <summary>
    /// Cached delegate for the Java-to-managed entry point. GetGetExceptionCounterHandler creates
    /// it once and then returns the same instance; the RegisterAttribute on ExceptionCounter names
    /// that handler method.
    /// </summary>
    static Delegate? cb_getExceptionCounter;
#pragma warning disable 0169
    static Delegate GetGetExceptionCounterHandler ()
    {
      if (cb_getExceptionCounter == null)
        cb_getExceptionCounter = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, int>) n_GetExceptionCounter);
      return cb_getExceptionCounter;
    }
    
    /// <summary>
    /// Runs when Java calls getExceptionCounter on an object with a managed peer. It finds that
    /// peer for native__this without taking ownership of the reference, then reads the virtual
    /// property so a managed override gives the answer.
    /// </summary>
    static int n_GetExceptionCounter (IntPtr jnienv, IntPtr native__this)
    {
      global::jalvoLio.Utils.Cpp.CppJavaBinder __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Utils.Cpp.CppJavaBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      return __this.ExceptionCounter;
    }
#pragma warning restore 0169
    
    static IntPtr id_getExceptionCounter;
    protected virtual unsafe int ExceptionCounter {
      [global::Android.Runtime.RegisterAttribute("getExceptionCounter", "()I", "GetGetExceptionCounterHandler")]
      get {
        if (id_getExceptionCounter == IntPtr.Zero)
          id_getExceptionCounter = JNIEnv.GetMethodID (class_ref, "getExceptionCounter", "()I");
        // If the runtime type is the bound type itself, a normal virtual Java call is made. For a
        // managed subclass, a nonvirtual call on ThresholdClass runs the Java base implementation,
        // so an override that calls base does not loop back into itself through
        // n_GetExceptionCounter.
        if (GetType () == ThresholdType)
          return JNIEnv.CallIntMethod  (Handle, id_getExceptionCounter);
        else
          return JNIEnv.CallNonvirtualIntMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "getExceptionCounter", "()I"));
      }
    }
    
    static Delegate? cb_destroyCppObject;
#pragma warning disable 0169
    /// <summary>
    /// Creates the destroyCppObject delegate on first request and hands back the cached instance
    /// after that.
    /// </summary>
    static Delegate GetDestroyCppObjectHandler ()
    {
      if (cb_destroyCppObject == null)
        cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
      return cb_destroyCppObject;
    }
    
    /// <summary>
    /// Same dispatch as n_GetExceptionCounter, ending in the managed subclass's DestroyCppObject.
    /// </summary>
    static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
    {
      global::jalvoLio.Utils.Cpp.CppJavaBinder __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Utils.Cpp.CppJavaBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      __this.DestroyCppObject ();
    }
#pragma warning restore 0169
    
    /// <summary>
    /// Abstract, so each concrete subclass must supply it; CppJavaBinderInvoker does so by calling
    /// the Java method.
    /// </summary>
    [global::Android.Runtime.RegisterAttribute("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
    protected abstract void DestroyCppObject ();
    
    static Delegate? cb_printException_Ljava_lang_Throwable_;
#pragma warning disable 0169
    static Delegate GetPrintException_Ljava_lang_Throwable_Handler ()
    {
      if (cb_printException_Ljava_lang_Throwable_ == null)
        cb_printException_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_PrintException_Ljava_lang_Throwable_);
      return cb_printException_Ljava_lang_Throwable_;
    }
    
    static void n_PrintException_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
    {
      global::jalvoLio.Utils.Cpp.CppJavaBinder __this = global::Java.Lang.Object.GetObject<global::jalvoLio.Utils.Cpp.CppJavaBinder> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
      // The Throwable argument is wrapped without taking ownership of its reference, and the call
      // is then routed to the virtual PrintException.
      global::Java.Lang.Throwable? p0 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p0, JniHandleOwnership.DoNotTransfer);
      __this.PrintException (p0);
    }
#pragma warning restore 0169
    
    static IntPtr id_printException_Ljava_lang_Throwable_;
    [global::Android.Runtime.RegisterAttribute("printException", "(Ljava/lang/Throwable;)V", "GetPrintException_Ljava_lang_Throwable_Handler")]
    protected virtual unsafe void PrintException (global::Java.Lang.Throwable? p0)
    {
      if (id_printException_Ljava_lang_Throwable_ == IntPtr.Zero)
        id_printException_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "printException", "(Ljava/lang/Throwable;)V");
      JValue* __args = stackalloc JValue [1];
      __args [0] = new JValue (p0);
      // Same virtual/nonvirtual split as ExceptionCounter, so a managed override that calls base
      // reaches the Java implementation instead of recursing.
      if (GetType () == ThresholdType)
        JNIEnv.CallVoidMethod  (Handle, id_printException_Ljava_lang_Throwable_, __args);
      else
        JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "printException", "(Ljava/lang/Throwable;)V"), __args);
    }
    
  }
  
  /// <summary>
  /// Concrete wrapper for existing Java instances of the abstract class, bound to the same Java
  /// class name.
  /// </summary>
  [global::Android.Runtime.RegisterAttribute("com/jalvolio/util/cpp/CppJavaBinder", DoNotGenerateAcw=true)]
  internal class CppJavaBinderInvoker : global::jalvoLio.Utils.Cpp.CppJavaBinder {
    
    public CppJavaBinderInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
    
    /// <summary>
    /// Returning its own type makes GetType() equal ThresholdType, so the inherited members take
    /// the plain virtual call path for this wrapper.
    /// </summary>
    protected override global::System.Type ThresholdType {
      get { return typeof (CppJavaBinderInvoker); }
    }
    
    static IntPtr id_destroyCppObject;
    [global::Android.Runtime.RegisterAttribute("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
    protected override void DestroyCppObject ()
    {
      if (id_destroyCppObject == IntPtr.Zero)
        id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");
      // Plain virtual call, so the Java object's own destroyCppObject runs.
      JNIEnv.CallVoidMethod  (Handle, id_destroyCppObject);
    }
    
  }
}
namespace jalvoLio.Activation {
  using System;
  using System.Collections.Generic;
  using System.Linq;
  
  /// <summary>
  /// Adapts the listener interface to a managed Action: each list of categories Java delivers is
  /// handed to the callback as an array.
  /// </summary>
  internal class ActivationListenerAdapter : global::Java.Lang.Object, global::jalvoLio.Activation.ActivationLogic.ActivationListener
  {
    /// <summary>
    /// The constructor accepts null here; OnReceivedCategories then does nothing.
    /// </summary>
    readonly Action<string[]> callback;
    
    public ActivationListenerAdapter (Action<string[]> callback)
    {
      this.callback = callback;
    }
    
    public void OnReceivedCategories (IList<string> data)
    {
      // When callback is null, the whole call, including ToArray, is skipped. Otherwise ToArray
      // copies the list into a new array, so the callback never holds the original list, and a
      // null list throws ArgumentNullException.
      callback?.Invoke (data.ToArray ());
    }
  }
}
