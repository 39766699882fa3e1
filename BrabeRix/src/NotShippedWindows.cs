/*
 * Ten Window subclasses, each with a constructor that only sets Title, so opening one shows an
 * empty window with that caption and the plain size, style and behaviour of Window.
 */
using System.Windows;

namespace BrabeRix
{
    // Screens that MainWindow opens but that were never shipped: each is a plain, empty window.

    public class GsApplications : Window
    {
        /// <summary>
        /// The caption is "Applications", without the Gs of the class name, so the caption and the
        /// type name differ.
        /// </summary>
        public GsApplications() { Title = "Applications"; }
    }

    public class Sequences : Window
    {
        public Sequences() { Title = "Sequences"; }
    }

    public class ComponentSettings : Window
    {
        public ComponentSettings() { Title = "Component Settings"; }
    }

    public class SystemMessages : Window
    {
        public SystemMessages() { Title = "System Messages"; }
    }

    public class AuditTrail : Window
    {
        public AuditTrail() { Title = "Audit Trail"; }
    }

    public class Approvals : Window
    {
        public Approvals() { Title = "Approvals"; }
    }

    public class LOVSettings : Window
    {
        public LOVSettings() { Title = "LOV Settings"; }
    }

    public class Languages : Window
    {
        public Languages() { Title = "Languages"; }
    }

    /// <summary>
    /// Likewise the caption here is "Services", without the Sys of the class name.
    /// </summary>
    public class SysServices : Window
    {
        public SysServices() { Title = "Services"; }
    }

    public class SystemComponents : Window
    {
        public SystemComponents() { Title = "Components"; }
    }
}
