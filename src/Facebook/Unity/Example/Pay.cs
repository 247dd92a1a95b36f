/*
 * Draws a product field and a button; a click calls FB.Canvas.Pay for that product with action
 * "purchaseitem" and quantity 1, and the result goes to the inherited HandleResult.
 */
namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        private string payProduct = string.Empty;

        protected override void GetGui()
        {

            // Passed by ref, so the text typed in each frame is written into payProduct.
            LabelAndTextField("Product: ", ref payProduct);
            if (Button("Call Pay"))
            {
                this.CallFBPay();
            }


            UnityEngine.GUILayout.Space(10);
        }

        private void CallFBPay()
        {
            FB.Canvas.Pay(
                this.payProduct,
                "purchaseitem",
                1,
                null,
                null,
                null,
                null,
                null,
                this.HandleResult);
        }
    }
}
