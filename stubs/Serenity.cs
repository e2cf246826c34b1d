// Stand-in for Serenity (a web application framework): the form names its namespace and calls nothing from it.
namespace Serenity
{
}
