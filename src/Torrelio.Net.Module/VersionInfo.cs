/*
 * Pairs a version Name with a Label; both are assigned only in the constructor.
 */
namespace Torrelio.Net.Module
{
    public class VersionInfo
    {
        public VersionInfo(string name, string label)
        {
            Name = name;
            Label = label;
        }

        public string Name { get; private set; } 
     
        public string Label { get; private set; }
    }
}
