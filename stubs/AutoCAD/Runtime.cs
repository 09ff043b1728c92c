// Stand-in for AutoCAD: Autodesk.AutoCAD.Runtime, written from DorveLia's callers.
using System;

namespace Autodesk.AutoCAD.Runtime
{
    public abstract class DisposableWrapper : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// Always zero and Dispose frees nothing in this stub, whereas AutoCAD's wrappers hold and
        /// release an unmanaged object.
        /// </summary>
        public virtual IntPtr UnmanagedObject => IntPtr.Zero;
        public virtual void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing) { }
    }

    public class RXObject : DisposableWrapper, ICloneable
    {
        public virtual object Clone() => MemberwiseClone();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0,
        Transparent = 1,
        UsePickSet = 2,
        Redraw = 4,
        NoPerspective = 8,
        NoMultiple = 0x10,
        NoTileMode = 0x20,
        NoPaperSpace = 0x40,
        Session = 0x200000,
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        /// <summary>
        /// Only the global name is kept; the group name, flags and help arguments are dropped,
        /// where AutoCAD's attribute exposes them as properties.
        /// </summary>
        public CommandMethodAttribute(string groupName, string globalName, string localizedNameId, CommandFlags flags,
            Type contextMenuExtensionType, string helpFileName, string helpTopic) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class LispFunctionAttribute : Attribute
    {
        public LispFunctionAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }

    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    // Writes its message to the console; the meter itself shows nothing.
    public sealed class ProgressMeter : DisposableWrapper
    {
        public void Start(string displayString) { Console.Out.WriteLine(displayString); }
        public void SetLimit(int max) { }
        public void MeterProgress() { }
        public void Stop() { }
    }

    // Names as the stand-in's brief gives them; the numbers up to eInvalidIndex are AutoCAD's, the rest its own.
    public enum ErrorStatus
    {
        eOk = 0,
        eNotImplementedYet = 1,
        eNotApplicable = 2,
        eInvalidInput = 3,
        eInvalidOpenState = 8,
        eNullObjectId = 16,
        eKeyNotFound = 22,
        eDuplicateKey = 23,
        eInvalidIndex = 24,
        eWasErased = 10001,
        eNotOpenForWrite = 10002,
    }

    public class Exception : System.Exception
    {
        public Exception(ErrorStatus errorStatus) : base(errorStatus.ToString()) { ErrorStatus = errorStatus; }
        public Exception(ErrorStatus errorStatus, string message) : base(message) { ErrorStatus = errorStatus; }
        public ErrorStatus ErrorStatus { get; }
    }
}
