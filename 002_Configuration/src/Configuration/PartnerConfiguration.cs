/*
 * Exposes a Java PartnerConfiguration object to C# through JNI, and reads the partner ID and
 * external client ID from the Java side on every access. Instances come from Builder(), which
 * returns a new nested builder, or from the runtime wrapping an existing Java handle. Method IDs
 * are looked up once and kept in static fields. The destroyCppObject callback lets Java reach the
 * managed override.
 */
using System;
using System.Text;
using Android.Runtime;

namespace jalvoLio {
	[global::Android.Runtime.Register ("com/jalvolio/PartnerConfiguration", DoNotGenerateAcw = true)]
	public sealed partial class PartnerConfiguration : global::jalvoLio.ClientConfiguration, global::jalvoLio.IPartnerConfiguration, global::jalvoLio.IClientConfiguration {
		/// <summary>
		/// Filled by JNIEnv.FindClass through class_ref on first use, then reused for every later
		/// lookup.
		/// </summary>
		internal static IntPtr java_class_handle;
		static IntPtr id_getExternalClientId;
		static IntPtr id_getPartnerId;
		static Delegate cb_destroyCppObject;
		static IntPtr id_destroyCppObject;

		public static global::jalvoLio.IPartnerConfigurationBuilder Builder ()
		{
			return new global::jalvoLio.PartnerConfiguration.PartnerConfigurationBuilder ();
		}
		public string PartnerId {
			// Each read makes a fresh JNI call; the value is not cached on the managed side.
			get { return this.PartnerIdNative; }
		}
		public string ExternalClientId {
			get { return this.ExternalClientIdNative; }
		}

		internal static IntPtr class_ref {
			get { return JNIEnv.FindClass ("com/jalvolio/PartnerConfiguration", ref java_class_handle); }
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (PartnerConfiguration); }
		}

		protected PartnerConfiguration (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		string ExternalClientIdNative {
			[Register ("getExternalClientId", "()Ljava/lang/String;", "GetGetExternalClientIdNativeHandler")]
			get {
				if (id_getExternalClientId == IntPtr.Zero)
					id_getExternalClientId = JNIEnv.GetMethodID (class_ref, "getExternalClientId", "()Ljava/lang/String;");
				// TransferLocalRef lets GetString release the local reference the Java call
				// returned once the text has been copied into a managed string.
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getExternalClientId), JniHandleOwnership.TransferLocalRef);
			}
		}

		string PartnerIdNative {
			[Register ("getPartnerId", "()Ljava/lang/String;", "GetGetPartnerIdNativeHandler")]
			get {
				if (id_getPartnerId == IntPtr.Zero)
					id_getPartnerId = JNIEnv.GetMethodID (class_ref, "getPartnerId", "()Ljava/lang/String;");
				return JNIEnv.GetString (JNIEnv.CallObjectMethod (Handle, id_getPartnerId), JniHandleOwnership.TransferLocalRef);
			}
		}

		static Delegate GetDestroyCppObjectHandler ()
		{
			// Created on first request and then reused, so every registration gets the same
			// delegate instance.
			if (cb_destroyCppObject == null)
				cb_destroyCppObject = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_DestroyCppObject);
			return cb_destroyCppObject;
		}

		static void n_DestroyCppObject (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer leaves ownership of native__this with the caller; the handle is only
			// borrowed to find the managed peer whose override should run.
			global::Java.Lang.Object.GetObject<global::jalvoLio.PartnerConfiguration> (jnienv, native__this, JniHandleOwnership.DoNotTransfer).DestroyCppObject ();
		}

		[Register ("destroyCppObject", "()V", "GetDestroyCppObjectHandler")]
		protected override void DestroyCppObject ()
		{
			if (id_destroyCppObject == IntPtr.Zero)
				id_destroyCppObject = JNIEnv.GetMethodID (class_ref, "destroyCppObject", "()V");
			// When the managed type is exactly this class a normal virtual call is enough.
			// Otherwise the nonvirtual call runs the Java implementation on ThresholdClass
			// directly, so dispatch does not bounce back into a managed override through
			// n_DestroyCppObject and recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod (Handle, id_destroyCppObject);
			else
				JNIEnv.CallNonvirtualVoidMethod (Handle, ThresholdClass, JNIEnv.GetMethodID (ThresholdClass, "destroyCppObject", "()V"));
		}
	}
}
