/*
 * Declares an internal class named DelegateCommand that has no members or behaviour.
 */
namespace bigprogramme.Common
{
    class DelegateCommand
    {
    }
}
