namespace NationalInstruments.Internal
{
    internal class NIAssemblyInfo
    {
        public const string Version = "22.0.0.0";
        public const string ReadableFileVersion = "22.5.0f1168";
        public const string FileVersion = "22.5.0.50320";
        public const string ProductVersion = "2022 Q3";
        public const int FileBuildYear = 2022;
    }
}
