using Renmevik.Library.Base;
using Renmevik.Component.ReporterLib;

namespace Renmevik.Component.Media
{
}
