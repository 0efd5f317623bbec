// Stands in for the Godot 3 engine: objects, signals called by name and awaitable signals.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Godot
{
    [AttributeUsage(AttributeTargets.Delegate)]
    public class SignalAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ExportAttribute : Attribute { }

    public class Object
    {
        private readonly List<(string signal, Object target, string method)> connections = new List<(string, Object, string)>();
        private readonly List<(string signal, SignalAwaiter awaiter)> awaiters = new List<(string, SignalAwaiter)>();
        internal bool freed;

        public void Connect(string signal, Object target, string method)
        {
            // A repeated connection is kept and called twice. Godot refuses the same connection a
            // second time with an error.
            connections.Add((signal, target, method));
        }

        /// <summary>
        /// Calls each live connection's method by name, then completes the awaiters of this signal,
        /// whose continuations run right here.
        /// </summary>
        public void EmitSignal(string signal, params object[] args)
        {
            foreach (var (name, target, method) in connections.ToArray())
            {
                if (name == signal && !target.freed)
                {
                    target.GetType().GetMethod(method).Invoke(target, args);
                }
            }
            var waiting = awaiters.FindAll(a => a.signal == signal);
            awaiters.RemoveAll(a => a.signal == signal);
            foreach (var (_, awaiter) in waiting)
            {
                awaiter.Complete(args);
            }
        }

        public SignalAwaiter ToSignal(Object source, string signal)
        {
            var awaiter = new SignalAwaiter();
            source.awaiters.Add((signal, awaiter));
            return awaiter;
        }
    }

    public class SignalAwaiter : INotifyCompletion
    {
        private Action continuation;
        private object[] result;

        public bool IsCompleted { get; private set; }

        public SignalAwaiter GetAwaiter() => this;

        public void OnCompleted(Action continuation) => this.continuation = continuation;

        public object[] GetResult() => result;

        internal void Complete(object[] args)
        {
            result = args;
            IsCompleted = true;
            continuation?.Invoke();
        }
    }
}
