/*
 * Carries one error value of any type in a public error field.
 */
namespace Daltetec.ElRecept.Signer.Sign
{
    public class ErrorResponse<T>
    {
        public T error;

        public ErrorResponse(T error)
        {
            this.error = error;
        }
    }
}
