// Small replacement for the ProgressODoom progress bar library: ProgressBarEx is WinForms' own
// ProgressBar (Maximum, Value); the painter classes exist because the pane declares them, and
// draw nothing.
namespace ProgressODoom
{
    public class ProgressBarEx : System.Windows.Forms.ProgressBar { }

    public class PlainBorderPainter { }

    public class PlainProgressPainter { }

    public class RoundGlossPainter { }
}
