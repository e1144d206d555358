/*
 * Declares an internal class with no members.
 */
namespace OrgDataSource
{
   internal  class JsonDataSource
    {
    }
}
