/*
 * Four input control kinds, from text box to check box, numbered 0 to 3.
 */
namespace CodeGenAPI45
{
    public enum WebControlType
    {
        TextBox = 0,
        TextBoxDate = 1,
        TextArea = 2,
        CheckBox = 3
    }
}
