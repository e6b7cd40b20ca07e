// Stand-in for the Blend SDK's CallMethodAction (Microsoft.Expression.Interactivity.Core): calls a named method on a target.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;

namespace Microsoft.Expression.Interactivity.Core
{
    public class CallMethodAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register("TargetObject", typeof(object), typeof(CallMethodAction), new PropertyMetadata(null));

        public static readonly DependencyProperty MethodNameProperty =
            DependencyProperty.Register("MethodName", typeof(string), typeof(CallMethodAction), new PropertyMetadata(null));

        public object TargetObject
        {
            get { return GetValue(TargetObjectProperty); }
            set { SetValue(TargetObjectProperty, value); }
        }

        public string MethodName
        {
            get { return (string)GetValue(MethodNameProperty); }
            set { SetValue(MethodNameProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            var target = TargetObject ?? AssociatedObject;
            if (target == null || string.IsNullOrEmpty(MethodName))
            {
                return;
            }
            foreach (var method in target.GetType().GetMethods().Where(m => m.Name == MethodName))
            {
                var parameters = method.GetParameters();
                if (parameters.Length == 0)
                {
                    method.Invoke(target, null);
                    return;
                }
                // In this stub the second parameter can be any type the argument fits, or any type
                // when the argument is null; Blend's CallMethodAction only accepts a second
                // parameter that derives from EventArgs.
                if (parameters.Length == 2 && parameters[0].ParameterType == typeof(object) && (parameter == null || parameters[1].ParameterType.IsInstanceOfType(parameter)))
                {
                    method.Invoke(target, new[] { AssociatedObject, parameter });
                    return;
                }
            }
            throw new ArgumentException($"{target.GetType().Name} has no method {MethodName}() or {MethodName}(object, EventArgs).");
        }
    }
}
