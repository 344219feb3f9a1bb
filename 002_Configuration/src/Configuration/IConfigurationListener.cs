/*
 * Declares a listener that Java can call with a single int when the configuration changes. Its
 * Register attributes tie it to the Java interface and name the invoker type that connects its one
 * method.
 */
using Android.Runtime;

namespace jalvoLio
{
	  // Metadata.xml XPath interface reference: path="/api/package[@name='com.jalvolio']/interface[@name='ConfigurationListener']"
    [global::Android.Runtime.Register("com/jalvolio/ConfigurationListener", "", "jalvoLio.IConfigurationListenerInvoker")]
    internal interface IConfigurationListener : global::Android.Runtime.IJavaObject, global::System.IDisposable
    {
        
        [global::Android.Runtime.RegisterAttribute("onConfigurationChanged", "(I)V", "GetOnConfigurationChanged_IHandler:jalvoLio.IConfigurationListenerInvoker, jalvoLio")]
        void OnConfigurationChanged(int p0);
        
    }
}
