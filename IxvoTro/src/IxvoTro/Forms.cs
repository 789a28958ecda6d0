// PerfectItTaskPane.Spaces.cs imports IxvoTro.Forms; the add-in's forms live in IxvoTro itself, so
// this declaration is all the namespace holds.
namespace IxvoTro.Forms
{
}
