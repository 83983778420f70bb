/*
 * Declares AnalConfig, an empty internal class in the SellaLor namespace with no members.
 */
using System.Windows;
using System.IO;
using System.Xml.Serialization;
using System.Windows.Interop;
using System.Windows.Shapes;
using WF = System.Windows.Forms;
using System.Management.Automation;

using Path = System.IO.Path;

namespace SellaLor
{
    class AnalConfig
    {

    }
}
