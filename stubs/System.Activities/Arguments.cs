// Stand-in for the workflow runtime (System.Activities): arguments, expressions and attributes,
// with only the members this project calls.
using System.Collections.Generic;

namespace System.Activities
{
    public enum ArgumentDirection { In, Out, InOut }

    public abstract class Argument
    {
        internal abstract Type ArgumentType { get; }

        internal abstract ArgumentDirection Direction { get; }

        internal virtual object Evaluate() => null;
    }

    public sealed class InArgument<T> : Argument
    {
        private readonly Activity<T> _expression;
        private readonly T _constant;

        public InArgument() { }

        public InArgument(Activity<T> expression) { _expression = expression; }

        private InArgument(T constant) { _constant = constant; }

        public static implicit operator InArgument<T>(T constant) => new InArgument<T>(constant);

        internal override Type ArgumentType => typeof(T);

        internal override ArgumentDirection Direction => ArgumentDirection.In;

        internal override object Evaluate() => _expression != null ? _expression.Evaluate() : _constant;

        public T Get(ActivityContext context) => (T)context.GetValue(this, default(T));
    }

    public sealed class OutArgument<T> : Argument
    {
        internal override Type ArgumentType => typeof(T);

        internal override ArgumentDirection Direction => ArgumentDirection.Out;

        public void Set(ActivityContext context, T value) => context.Values[this] = value;
    }

    public sealed class RuntimeArgument
    {
        /// <summary>
        /// Here the type and isRequired are dropped, so a required argument left unbound is never
        /// reported; the real runtime raises a validation error for it.
        /// </summary>
        public RuntimeArgument(string name, Type argumentType, ArgumentDirection direction, bool isRequired)
        {
            Name = name;
            Direction = direction;
        }

        internal string Name { get; }

        internal ArgumentDirection Direction { get; }

        internal Argument Bound { get; set; }
    }

    public abstract class Activity { }

    public abstract class Activity<TResult> : Activity
    {
        internal abstract TResult Evaluate();
    }

    /// <summary>Design-time mark; the stand-in does not check it.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class RequiredArgumentAttribute : Attribute { }

    /// <summary>Design-time mark; the stand-in does not check it.</summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class OverloadGroupAttribute : Attribute
    {
        public OverloadGroupAttribute(string groupName) { }
    }

    public class ActivityContext
    {
        internal Dictionary<Argument, object> Values { get; } = new Dictionary<Argument, object>();

        internal object GetValue(Argument argument, object unset) => Values.TryGetValue(argument, out var value) ? value : unset;
    }
}

namespace Microsoft.VisualBasic.Activities
{
    using System;
    using System.Activities;

    /// <summary>Evaluates a Visual Basic string literal ("..." with "" for a quote) and refuses any other expression.</summary>
    public sealed class VisualBasicValue<TResult> : Activity<TResult>
    {
        private readonly string _expressionText;

        public VisualBasicValue(string expressionText) { _expressionText = expressionText; }

        internal override TResult Evaluate()
        {
            var text = _expressionText ?? "";
            var inner = text.Length >= 2 && text[0] == '"' && text[text.Length - 1] == '"' ? text.Substring(1, text.Length - 2) : null;
            // The real VisualBasicValue compiles and evaluates any Visual Basic expression.
            if (inner == null || inner.Replace("\"\"", "").Contains("\""))
                throw new NotSupportedException("Only a Visual Basic string literal can be evaluated here: " + text);
            return (TResult)(object)inner.Replace("\"\"", "\"");
        }
    }
}
