// Stand-in for the MetroFramework (MetroModernUI) WinForms library, which no registry here serves.
// src/ClsGlobal.cs imports MetroFramework.Forms and uses none of its members, so the namespace
// alone is declared.
namespace MetroFramework.Forms
{
}
