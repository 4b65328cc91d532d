/*
 * Declares an internal two-member enum whose values are pinned explicitly to 0 and 1.
 */
namespace AspxFormsGen45ProPlus {
    internal enum CheckActivationFrom {
        ActivationForm = 0,
        CheckActivationRun = 1,
    }
}
