/*
 * Supplies constant metadata for one option through IOptionInformation: its name, one Algo target,
 * a magic number and a file prefix.
 */
namespace FenveLia.PelviNor.FA95Updater
{
    public class FA95AIOInfo : IOptionInformation
    {
        public string OptionName
        {
            get { return "FA-95AIO"; }
        }
        public TargetType[] Targets
        {
            // Each read builds a new one-element array, so changing a returned array does not
            // affect later reads.
            get { return new[] { TargetType.Algo }; }
        }
        public int MagicNumber
        {
            get { return 1095323424; }
        }
        public string FilePrefix
        {
            get { return "FA95AIO"; }
        }
    }
}
