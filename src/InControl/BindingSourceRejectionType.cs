/*
 * Binding rejection kinds: none, or a duplicate on an action or on an action set.
 */
namespace InControl
{
    public enum BindingSourceRejectionType
    {
        None = 0,
        DuplicateBindingOnAction = 1,
        DuplicateBindingOnActionSet = 2,
    }
}
