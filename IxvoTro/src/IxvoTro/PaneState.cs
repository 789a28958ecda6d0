// The pane's state in the multi-document harness: HY, DE and CC are the harness runs chosen in
// MultiSettings (hyphenation, dashes, consistency); NoDifferent and UniqOld skip the per-check
// paragraph adjustment, and NoDifferent also notes checks that found nothing.
namespace IxvoTro
{
    public enum PaneState
    {
        HY,
        DE,
        CC,
        NoDifferent,
        UniqOld
    }
}
