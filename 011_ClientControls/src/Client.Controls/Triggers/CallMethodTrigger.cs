/*
 * Calls a method on the action's target object by name through reflection, passing the bound Para
 * value when one is set. When a public method with exactly one parameter of Para's runtime type
 * exists, its return value is stored in Result. Otherwise the first public method with that name
 * is called, with Para passed only if that method declares parameters. With Para null, the first
 * same-named method is called with no arguments.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Expression.Interactivity.Core;
using System.Windows;


namespace Client.Controls.Triggers
{
    public class CallMethodTrigger : CallMethodAction
    {
        /// <summary>
        /// The single argument handed to the target method; leaving it null selects the no-argument
        /// path in Invoke.
        /// </summary>
        public static readonly DependencyProperty ParaProperty = DependencyProperty.Register("Para", typeof(object), typeof(CallMethodTrigger),
               new PropertyMetadata(null));
        public static readonly DependencyProperty ParasProperty = DependencyProperty.Register("Paras", typeof(object[]), typeof(CallMethodTrigger),
               new PropertyMetadata(null));
        /// <summary>
        /// Receives the return value of the matched single-parameter overload so bindings can read
        /// it; the fallback paths never write it.
        /// </summary>
        public static readonly DependencyProperty ResultProperty = DependencyProperty.Register("Result", typeof(object), typeof(CallMethodTrigger),
              new PropertyMetadata(null));

        public CallMethodTrigger()
        {
        }

        protected override void Invoke(object parameter)
        {
            var targetType = base.TargetObject.GetType();
            MethodInfo method;

            if (Para != null)
            {
                // Matching compares full type names exactly. For example, a string Para matches
                // Foo(System.String) but not Foo(object), so a base or interface parameter type
                // falls through to the name-only search below.
                method =
                    targetType.GetMethods()
                        .FirstOrDefault(t => t.Name == MethodName && t.GetParameters().Length == 1 && t.GetParameters().All(T => T.ParameterType.FullName == Para.GetType().FullName));
                if (method != null)
                {
                    if (method.ReturnType.Name != "void")
                        Result = method.Invoke(base.TargetObject, new object[] { Para });
                    else
                        method.Invoke(base.TargetObject, new object[] { Para });

                }
                else
                {
                    method =
                    targetType.GetMethods()
                        .FirstOrDefault(t => t.Name == MethodName);
                    if (method != null)
                    {
                        // The name-only fallback takes whichever same-named method GetMethods
                        // lists first, and passes Para as its one argument whenever that method
                        // has any parameters.
                        method.Invoke(base.TargetObject, method.GetParameters().Length == 0 ? null : new object[] { Para });

                    }
                }
            }
            else
            {
                // With no Para, the method found here is called with a null argument array, which
                // reflection accepts for a parameterless method.
                method =
                       targetType.GetMethods()
                           .FirstOrDefault(t => t.Name == MethodName);
                method.Invoke(base.TargetObject, null);
            }
        }

        public object Para
        {
            get { return GetValue(ParaProperty); }
            set { SetValue(ParaProperty, value); }
        }
        public object[] Paras
        {
            get { return (object[])GetValue(ParasProperty); }
            set { SetValue(ParasProperty, value); }
        }

        public object Result
        {
            get { return GetValue(ResultProperty); }
            set { SetValue(ResultProperty, value); }
        }
    }
}
