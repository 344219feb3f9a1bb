/*
 * Builds a partner configuration by forwarding each fluent C# setter to the matching Java builder
 * method over JNI. Each public setter converts its argument where needed: enums become their int
 * values and read-only label dictionaries are copied into a Dictionary. It then calls a private
 * Native method, which passes the value to one of four helpers for string, int, bool and map
 * arguments. Each helper looks up its Java method ID on first use and stores it through a ref
 * parameter into its own static field. It then wraps the Java builder returned by the call as the
 * next builder in the chain. Build sets the vce flag to false before asking Java for the finished
 * PartnerConfiguration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace jalvoLio {
	public sealed partial class PartnerConfiguration
	{
		[global::Android.Runtime.Register ("com/jalvolio/PartnerConfiguration$Builder", DoNotGenerateAcw = true)]
		public sealed class PartnerConfigurationBuilder : global::jalvoLio.ClientConfiguration.ClientConfigurationBuilder, global::jalvoLio.IPartnerConfigurationBuilder {
			/// <summary>
			/// Java class reference cache for the nested builder class, separate from the outer
			/// class's field of the same name.
			/// </summary>
			internal static IntPtr java_class_handle;
			static IntPtr id_ctor;
			static IntPtr id_applicationDataDir_Ljava_lang_String_;
			static IntPtr id_applicationId_Ljava_lang_String_;
			static IntPtr id_applicationName_Ljava_lang_String_;
			static IntPtr id_applicationVersion_Ljava_lang_String_;
			static IntPtr id_build;
			static IntPtr id_cacheFlushingInterval_I;
			static IntPtr id_cacheMaxBatchFiles_I;
			static IntPtr id_cacheMaxFlushesInARow_I;
			static IntPtr id_cacheMaxMeasurements_I;
			static IntPtr id_cacheMeasurementExpiry_I;
			static IntPtr id_cacheMinutesToRetry_I;
			static IntPtr id_externalClientId_Ljava_lang_String_;
			static IntPtr id_httpRedirectCachingEnabled_Z;
			static IntPtr id_keepAliveMeasurement_Z;
			static IntPtr id_labelOrder_arrayLjava_lang_String_;
			static IntPtr id_liveEndpointUrl_Ljava_lang_String_;
			static IntPtr id_liveTransmissionMode_I;
			static IntPtr id_offlineCacheMode_I;
			static IntPtr id_offlineFlushEndpointUrl_Ljava_lang_String_;
			static IntPtr id_partnerId_Ljava_lang_String_;
			static IntPtr id_persistentLabels_Ljava_util_Map_;
			static IntPtr id_secureTransmission_Z;
			static IntPtr id_startLabels_Ljava_util_Map_;
			static IntPtr id_uncaughtExceptionTracking_Z;
			static IntPtr id_usagePropertiesAutoUpdateInterval_I;
			static IntPtr id_usagePropertiesAutoUpdateMode_I;
			static IntPtr id_vce_Z;

			public global::jalvoLio.IPartnerConfigurationBuilder LiveEndpointUrl(string liveEndpointUrl) {
				return this.LiveEndpointUrlNative (liveEndpointUrl);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder OfflineFlushEndpointUrl(string offlineFlushEndpointUrl) {
				return this.OfflineFlushEndpointUrlNative (offlineFlushEndpointUrl);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder LiveTransmissionMode(global::jalvoLio.LiveTransmissionMode mode) {
				// The enum's underlying integer is sent to Java as it stands, so the Java side
				// must expect the same numbering.
				return this.LiveTransmissionModeNative ((int) mode);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder OfflineCacheMode(global::jalvoLio.OfflineCacheMode mode) {
				return this.OfflineCacheModeNative ((int) mode);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder PersistentLabels(global::System.Collections.Generic.IReadOnlyDictionary<string, string> labels) {
				// The read-only dictionary is copied into a new Dictionary because CallWithMap
				// takes an IDictionary. Later changes to labels therefore do not reach Java.
				return this.PersistentLabelsNative (labels.ToDictionary ());
			}
			public global::jalvoLio.IPartnerConfigurationBuilder StartLabels(global::System.Collections.Generic.IReadOnlyDictionary<string, string> labels) {
				return this.StartLabelsNative (labels.ToDictionary ());
			}
			public global::jalvoLio.IPartnerConfigurationBuilder LabelOrder (string[] labelOrder) {
				return this.LabelOrderNative (labelOrder);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder ApplicationName(string appName) {
				return this.ApplicationNameNative (appName);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder ApplicationVersion(string appVersion) {
				return this.ApplicationVersionNative (appVersion);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder UsagePropertiesAutoUpdateMode(global::jalvoLio.UsagePropertiesAutoUpdateMode usagePropertiesAutoUpdateMode) {
				return this.UsagePropertiesAutoUpdateModeNative ((int) usagePropertiesAutoUpdateMode);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder UsagePropertiesAutoUpdateInterval(int interval) {
				// The interval is passed as a raw int with no range check on this side.
				return this.UsagePropertiesAutoUpdateIntervalNative (interval);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder CacheMaxMeasurements(int max) {
				return this.CacheMaxMeasurementsNative (max);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder CacheMaxBatchFiles(int max) {
				return this.CacheMaxBatchFilesNative (max);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder CacheMaxFlushesInARow(int max) {
				return this.CacheMaxFlushesInARowNative (max);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder CacheMinutesToRetry(int minutes) {
				return this.CacheMinutesToRetryNative (minutes);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder CacheMeasurementExpiry(int days) {
				// Each cache setter forwards its int unchanged. Units implied by the parameter
				// names, such as days here or seconds below, are interpreted only by the Java
				// builder.
				return this.CacheMeasurementExpiryNative (days);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder CacheFlushingInterval(int seconds) {
				return this.CacheFlushingIntervalNative (seconds);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder KeepAliveMeasurement(bool enabled) {
				return this.KeepAliveMeasurementNative (enabled);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder SecureTransmission(bool secureTransmission) {
				return this.SecureTransmissionNative (secureTransmission);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder HttpRedirectCachingEnabled(bool enable) {
				return this.HttpRedirectCachingEnabledNative (enable);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder UncaughtExceptionTracking(bool enabled) {
				return this.UncaughtExceptionTrackingNative (enabled);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder PartnerId(string partnerId) {
				return this.PartnerIdNative (partnerId);
			}
			public global::jalvoLio.IPartnerConfigurationBuilder ExternalClientId(string externalClientId) {
				return this.ExternalClientIdNative (externalClientId);
			}
			public global::jalvoLio.IPartnerConfiguration Build () {
				// vce is always forced to false here. BuildNative then runs on the builder that
				// the vce call returned, not necessarily on this instance.
				return this.VceNative (false).BuildNative ();
			}

			internal static IntPtr class_ref {
				// Uses the JNI binary name with $ because the Java builder is a nested class.
				get { return JNIEnv.FindClass ("com/jalvolio/PartnerConfiguration$Builder", ref java_class_handle); }
			}

			protected override IntPtr ThresholdClass {
				// ThresholdClass and ThresholdType tell the base Java.Lang.Object which Java class
				// and managed type this wrapper binds, for virtual-versus-nonvirtual dispatch.
				get { return class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (PartnerConfigurationBuilder); }
			}

			/// <summary>
			/// Used by the runtime when it wraps a Java builder that already exists, such as the
			/// ones returned from each setter call.
			/// </summary>
			protected PartnerConfigurationBuilder (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
			{
			}

			[Register (".ctor", "()V", "")]
			internal PartnerConfigurationBuilder () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle set by the base constructor means the Java object already exists, so no
				// new instance is created.
				if (Handle != IntPtr.Zero)
					return;

				// A managed subtype gets its Java instance created from its own type through the
				// runtime's type mapping, instead of from the cached constructor ID.
				if (GetType () != typeof (PartnerConfigurationBuilder)) {
					SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
					JNIEnv.FinishCreateInstance (Handle, "()V");
					return;
				}

				if (id_ctor == IntPtr.Zero)
					id_ctor = JNIEnv.GetMethodID (class_ref, "<init>", "()V");
				// StartCreateInstance allocates the Java object and FinishCreateInstance runs its
				// no-argument constructor. TransferLocalRef lets SetHandle take over the returned
				// local reference.
				SetHandle (JNIEnv.StartCreateInstance (class_ref, id_ctor), JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor);
			}

			/// <summary>
			/// The methodId is taken by ref so the lookup result is written back into the caller's
			/// static field; later calls skip GetMethodID. The name must match a Java method with
			/// the fixed String-to-builder signature.
			/// </summary>
			unsafe PartnerConfigurationBuilder CallWithString (ref IntPtr methodId, string name, string value)
			{
				if (methodId == IntPtr.Zero)
					methodId = JNIEnv.GetMethodID (class_ref, name, "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;");
				// The Java string is a local reference created here and freed in finally whether
				// or not the call throws. This keeps chains of setters from piling up local
				// references.
				IntPtr native_value = JNIEnv.NewString (value);
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					// The returned object reference is transferred to the new wrapper, which
					// releases it.
					return global::Java.Lang.Object.GetObject<PartnerConfigurationBuilder> (JNIEnv.CallObjectMethod (Handle, methodId, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
			}

			/// <summary>
			/// Primitive ints go straight into the JValue, so unlike CallWithString no local
			/// reference needs cleanup.
			/// </summary>
			unsafe PartnerConfigurationBuilder CallWithInt (ref IntPtr methodId, string name, int value)
			{
				if (methodId == IntPtr.Zero)
					methodId = JNIEnv.GetMethodID (class_ref, name, "(I)Lcom/jalvolio/PartnerConfiguration$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				return global::Java.Lang.Object.GetObject<PartnerConfigurationBuilder> (JNIEnv.CallObjectMethod (Handle, methodId, __args), JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Same pattern as CallWithInt, with a JNI boolean argument and the (Z) signature.
			/// </summary>
			unsafe PartnerConfigurationBuilder CallWithBool (ref IntPtr methodId, string name, bool value)
			{
				if (methodId == IntPtr.Zero)
					methodId = JNIEnv.GetMethodID (class_ref, name, "(Z)Lcom/jalvolio/PartnerConfiguration$Builder;");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (value);
				return global::Java.Lang.Object.GetObject<PartnerConfigurationBuilder> (JNIEnv.CallObjectMethod (Handle, methodId, __args), JniHandleOwnership.TransferLocalRef);
			}

			unsafe PartnerConfigurationBuilder CallWithMap (ref IntPtr methodId, string name, IDictionary<string, string> value)
			{
				if (methodId == IntPtr.Zero)
					methodId = JNIEnv.GetMethodID (class_ref, name, "(Ljava/util/Map;)Lcom/jalvolio/PartnerConfiguration$Builder;");
				// Copies the entries into a new Java map and returns a local reference to it,
				// deleted in finally once the call is done.
				IntPtr native_value = JavaDictionary<string, string>.ToLocalJniHandle (value);
				PartnerConfigurationBuilder __ret;
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_value);
					__ret = global::Java.Lang.Object.GetObject<PartnerConfigurationBuilder> (JNIEnv.CallObjectMethod (Handle, methodId, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_value);
				}
				// Keeps the managed dictionary reachable until after the JNI call has finished
				// with its copy.
				GC.KeepAlive (value);
				return __ret;
			}

			[Register ("applicationDataDir", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder ApplicationDataDirNative (string p0)
			{
				// All string setters below pass their value unchanged, including null, to
				// CallWithString.
				return CallWithString (ref id_applicationDataDir_Ljava_lang_String_, "applicationDataDir", p0);
			}

			[Register ("applicationId", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder ApplicationIdNative (string p0)
			{
				return CallWithString (ref id_applicationId_Ljava_lang_String_, "applicationId", p0);
			}

			[Register ("applicationName", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder ApplicationNameNative (string p0)
			{
				return CallWithString (ref id_applicationName_Ljava_lang_String_, "applicationName", p0);
			}

			[Register ("applicationVersion", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder ApplicationVersionNative (string p0)
			{
				return CallWithString (ref id_applicationVersion_Ljava_lang_String_, "applicationVersion", p0);
			}

			/// <summary>
			/// Returns the outer PartnerConfiguration rather than a builder, so it does not use the
			/// helpers and has its own method ID lookup.
			/// </summary>
			[Register ("build", "()Lcom/jalvolio/PartnerConfiguration;", "")]
			global::jalvoLio.PartnerConfiguration BuildNative ()
			{
				if (id_build == IntPtr.Zero)
					id_build = JNIEnv.GetMethodID (class_ref, "build", "()Lcom/jalvolio/PartnerConfiguration;");
				// The wrapper takes ownership of the local reference to the built configuration.
				return global::Java.Lang.Object.GetObject<global::jalvoLio.PartnerConfiguration> (JNIEnv.CallObjectMethod (Handle, id_build), JniHandleOwnership.TransferLocalRef);
			}

			[Register ("cacheFlushingInterval", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder CacheFlushingIntervalNative (int p0)
			{
				return CallWithInt (ref id_cacheFlushingInterval_I, "cacheFlushingInterval", p0);
			}

			[Register ("cacheMaxBatchFiles", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder CacheMaxBatchFilesNative (int p0)
			{
				return CallWithInt (ref id_cacheMaxBatchFiles_I, "cacheMaxBatchFiles", p0);
			}

			[Register ("cacheMaxFlushesInARow", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder CacheMaxFlushesInARowNative (int p0)
			{
				return CallWithInt (ref id_cacheMaxFlushesInARow_I, "cacheMaxFlushesInARow", p0);
			}

			[Register ("cacheMaxMeasurements", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder CacheMaxMeasurementsNative (int p0)
			{
				return CallWithInt (ref id_cacheMaxMeasurements_I, "cacheMaxMeasurements", p0);
			}

			[Register ("cacheMeasurementExpiry", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder CacheMeasurementExpiryNative (int p0)
			{
				return CallWithInt (ref id_cacheMeasurementExpiry_I, "cacheMeasurementExpiry", p0);
			}

			[Register ("cacheMinutesToRetry", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder CacheMinutesToRetryNative (int p0)
			{
				return CallWithInt (ref id_cacheMinutesToRetry_I, "cacheMinutesToRetry", p0);
			}

			[Register ("externalClientId", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder ExternalClientIdNative (string p0)
			{
				return CallWithString (ref id_externalClientId_Ljava_lang_String_, "externalClientId", p0);
			}

			[Register ("httpRedirectCachingEnabled", "(Z)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder HttpRedirectCachingEnabledNative (bool p0)
			{
				// Each bool setter maps to the Java method named in its Register attribute through
				// CallWithBool.
				return CallWithBool (ref id_httpRedirectCachingEnabled_Z, "httpRedirectCachingEnabled", p0);
			}

			[Register ("keepAliveMeasurement", "(Z)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder KeepAliveMeasurementNative (bool p0)
			{
				return CallWithBool (ref id_keepAliveMeasurement_Z, "keepAliveMeasurement", p0);
			}

			/// <summary>
			/// Handled separately because arrays need different marshaling: a Java String[] is
			/// built from the managed array and cleaned up afterwards.
			/// </summary>
			[Register ("labelOrder", "([Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			unsafe PartnerConfigurationBuilder LabelOrderNative (string[] p0)
			{
				if (id_labelOrder_arrayLjava_lang_String_ == IntPtr.Zero)
					id_labelOrder_arrayLjava_lang_String_ = JNIEnv.GetMethodID (class_ref, "labelOrder", "([Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;");
				// Creates a local Java array holding copies of the managed strings.
				IntPtr native_p0 = JNIEnv.NewArray (p0);
				PartnerConfigurationBuilder __ret;
				try {
					JValue* __args = stackalloc JValue [1];
					__args [0] = new JValue (native_p0);
					__ret = global::Java.Lang.Object.GetObject<PartnerConfigurationBuilder> (JNIEnv.CallObjectMethod (Handle, id_labelOrder_arrayLjava_lang_String_, __args), JniHandleOwnership.TransferLocalRef);
				} finally {
					// Cleanup only runs for a non-null input, so a null p0 is sent to Java and
					// nothing is copied back or deleted. Otherwise the Java array's contents are
					// copied back into p0 before the local reference is deleted, so changes Java
					// made to the array show up in the caller's array.
					if (p0 != null) {
						JNIEnv.CopyArray (native_p0, p0);
						JNIEnv.DeleteLocalRef (native_p0);
					}
				}
				// Keeps p0 reachable until the copy-back and the call have completed.
				GC.KeepAlive (p0);
				return __ret;
			}

			[Register ("liveEndpointUrl", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder LiveEndpointUrlNative (string p0)
			{
				return CallWithString (ref id_liveEndpointUrl_Ljava_lang_String_, "liveEndpointUrl", p0);
			}

			[Register ("liveTransmissionMode", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder LiveTransmissionModeNative (int p0)
			{
				return CallWithInt (ref id_liveTransmissionMode_I, "liveTransmissionMode", p0);
			}

			[Register ("offlineCacheMode", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder OfflineCacheModeNative (int p0)
			{
				return CallWithInt (ref id_offlineCacheMode_I, "offlineCacheMode", p0);
			}

			[Register ("offlineFlushEndpointUrl", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder OfflineFlushEndpointUrlNative (string p0)
			{
				return CallWithString (ref id_offlineFlushEndpointUrl_Ljava_lang_String_, "offlineFlushEndpointUrl", p0);
			}

			[Register ("partnerId", "(Ljava/lang/String;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder PartnerIdNative (string p0)
			{
				// Stores the partner ID on the Java builder; the built configuration's PartnerId
				// property later reads it back through getPartnerId.
				return CallWithString (ref id_partnerId_Ljava_lang_String_, "partnerId", p0);
			}

			[Register ("persistentLabels", "(Ljava/util/Map;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder PersistentLabelsNative (IDictionary<string, string> p0)
			{
				// Both label setters share CallWithMap but keep separate cached method IDs,
				// because each Java method has its own ID.
				return CallWithMap (ref id_persistentLabels_Ljava_util_Map_, "persistentLabels", p0);
			}

			[Register ("secureTransmission", "(Z)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder SecureTransmissionNative (bool p0)
			{
				return CallWithBool (ref id_secureTransmission_Z, "secureTransmission", p0);
			}

			[Register ("startLabels", "(Ljava/util/Map;)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder StartLabelsNative (IDictionary<string, string> p0)
			{
				return CallWithMap (ref id_startLabels_Ljava_util_Map_, "startLabels", p0);
			}

			[Register ("uncaughtExceptionTracking", "(Z)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder UncaughtExceptionTrackingNative (bool p0)
			{
				return CallWithBool (ref id_uncaughtExceptionTracking_Z, "uncaughtExceptionTracking", p0);
			}

			[Register ("usagePropertiesAutoUpdateInterval", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder UsagePropertiesAutoUpdateIntervalNative (int p0)
			{
				return CallWithInt (ref id_usagePropertiesAutoUpdateInterval_I, "usagePropertiesAutoUpdateInterval", p0);
			}

			[Register ("usagePropertiesAutoUpdateMode", "(I)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder UsagePropertiesAutoUpdateModeNative (int p0)
			{
				return CallWithInt (ref id_usagePropertiesAutoUpdateMode_I, "usagePropertiesAutoUpdateMode", p0);
			}

			/// <summary>
			/// Reachable only through Build, which always passes false.
			/// </summary>
			[Register ("vce", "(Z)Lcom/jalvolio/PartnerConfiguration$Builder;", "")]
			PartnerConfigurationBuilder VceNative (bool p0)
			{
				return CallWithBool (ref id_vce_Z, "vce", p0);
			}
		}
	}
}
