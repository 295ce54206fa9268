/*
 * Declares UserModel, an empty class with a parameterless constructor.
 */
namespace MelnoRel.Utils
{
    public class UserModel
    {
        public UserModel()
        {
        }
    }
}
