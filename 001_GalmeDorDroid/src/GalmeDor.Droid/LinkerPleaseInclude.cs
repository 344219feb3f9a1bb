/*
 * Keeps framework members from being stripped by the Xamarin.Android linker. The Preserve
 * attribute keeps every member of this class. Each method body references the event, property or
 * constructor it needs, so the linker sees that member as used.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Input;
using Android.Runtime;
using Android.Text;
using Android.Widget;

namespace GalmeDor.Droid
{
    [Preserve(AllMembers = true)]
    public class LinkerPleaseInclude
    {
        public void Include(EditText textField)
        {
            textField.Text = textField.Text ?? "";
            textField.TextChanged += (sender, args) => textField.Text = "";
        }

        public void Include(INotifyCollectionChanged changed)
        {
            changed.CollectionChanged += (s, e) =>
            {
                var test = $"{e.Action}{e.NewItems}{e.NewStartingIndex}{e.OldItems}{e.OldStartingIndex}";
            };
        }

        public void Include(ICommand command)
        {
            command.CanExecuteChanged +=
                (s, e) =>
                {
                    if (command.CanExecute(null))
                        command.Execute(null);
                };
        }

        public void Include(INotifyPropertyChanged changed)
        {
            changed.PropertyChanged += (sender, e) =>
                {
                    var test = e.PropertyName;
                };
         }

        public void IncludeMisc()
        {
            var refConverter = new ReferenceConverter(typeof(void));
        }
    }
}
