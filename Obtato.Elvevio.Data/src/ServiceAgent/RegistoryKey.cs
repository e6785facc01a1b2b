/*
 * Defines a fixed set of registry settings, each made of a value name, an optional subkey path
 * below the service's root key, and a typed default. The static constructor creates every instance
 * once, before any static member is read. The private constructor means only the nested subclasses
 * can derive from this class. RegistoryService reads and writes through these objects, falls back
 * to Default on failed reads, and seeds missing values from it.
 */
using System;
using System.IO;
using System.Windows;
using Obtato.Elvevio.Domain;

namespace Obtato.Elvevio.Data.ServiceAgent
{
    public abstract class RegistoryKey
    {
        static RegistoryKey()
        {
            InitializeStateRegistry();
            InitializeWindowRegistry();
        }

        private static void InitializeStateRegistry()
        {
            const string REG_STATE_PATH = "State";
            StateShowGridLine = new RegistoryKeyBool(REG_STATE_PATH, "ShowGridLine", false);
            StateSnapGridLine = new RegistoryKeyBool(REG_STATE_PATH, "SnapGridLine", true);
            ExchangePath = new RegistoryKeyString(REG_STATE_PATH, "ExchangePath", System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments), @"Obtato\Exchange"));
            ImagePath = new RegistoryKeyString(REG_STATE_PATH, "ImagePath", Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));
        }

        private static void InitializeWindowRegistry()
        {
            const string REG_WINDOW_PATH = @"Window\General";
            // The four window geometry keys default to -1, and they are the only keys that
            // RegistoryService.ReadWindowPos accepts.
            WindowGeneralWindowPosX = new RegistoryKeyInt(REG_WINDOW_PATH, "WindowPosX", -1);
            WindowGeneralWindowPosY = new RegistoryKeyInt(REG_WINDOW_PATH, "WindowPosY", -1);
            WindowGeneralWindowHeight = new RegistoryKeyInt(REG_WINDOW_PATH, "WindowHeight", -1);
            WindowGeneralWindowWidth = new RegistoryKeyInt(REG_WINDOW_PATH, "WindowWidth", -1);
            // Enums are stored as text: RegistoryService writes them with ToString and parses them
            // back with Enum.Parse, so this default is seeded as the string "Maximized".
            WindowGeneralWindowState = new RegistoryKeyEnum<WindowState>(REG_WINDOW_PATH, "WindowState", WindowState.Maximized);
        }

        public string Name { get; private set; }
        internal string Path { get; private set; }
        /// <summary>
        /// False for a null or empty Path; such values are read and written directly under the root
        /// key.
        /// </summary>
        internal bool HasPath => (!String.IsNullOrEmpty(Path));

        /// <summary>
        /// This is a boxed default. RegistoryService chooses the seeding routine from its runtime
        /// type, and the TryRead methods cast it back to the requested type.
        /// </summary>
        public abstract object Default { get; }
        

        private RegistoryKey(string path, string name)
        {
            Name = name;
            Path = path;
        }

        /// <summary>
        /// Each property holds a single shared instance, and ReadWindowPos compares keys against
        /// these by reference.
        /// </summary>
        public static RegistoryKey StateShowGridLine { get; private set; }
        public static RegistoryKey StateSnapGridLine { get; private set; }
        public static RegistoryKey ExchangePath { get; private set; }
        public static RegistoryKey ImagePath { get; private set; }
        public static RegistoryKey WindowGeneralWindowPosX { get; private set; }
        public static RegistoryKey WindowGeneralWindowPosY { get; private set; }
        public static RegistoryKey WindowGeneralWindowHeight { get; private set; }
        public static RegistoryKey WindowGeneralWindowWidth { get; private set; }
        public static RegistoryKey WindowGeneralWindowState { get; private set; }

        private class RegistoryKeyString : RegistoryKey
        {
            private string _Default;

            public RegistoryKeyString(String path, string name, string def)
                : base(path, name)
            {
                _Default = def;
            }

            public override object Default => _Default;
        }


        private class RegistoryKeyInt : RegistoryKey
        {
            private int _Default;

            public RegistoryKeyInt(String path, string name, int def) : base(path, name)
            {
                _Default = def;
            }

            public override object Default => _Default;
        }

        private class RegistoryKeyBool : RegistoryKey
        {
            private bool _Default;

            public RegistoryKeyBool(String path, string name, bool def)
                : base(path, name)
            {
                _Default = def;
            }

            public override object Default => _Default;
        }

        private class RegistoryKeyEnum<T> : RegistoryKey
        {
            private T _Default;

            public RegistoryKeyEnum(String path, string name, T def)
                : base(path, name)
            {
                _Default = def;
            }

            public override object Default => _Default;
        }

        private class RegistoryKeyBinary : RegistoryKey
        {
            private byte[] _default;

            public RegistoryKeyBinary(String path, string name, byte[] def)
                : base(path, name)
            {
                _default = def;
            }

            public override object Default => _default;
        }
    }
}
