namespace Obsalin.Shared.Common
{
}

namespace Obsalin.Autoscout24Es.Properties
{
}
