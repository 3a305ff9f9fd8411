/*
 * Pairs the card choice and PIN with the document-signing options in one request object.
 */
namespace SmartCardSignature {
   public class ServiceModel
   {
      public SmartCardModel SmartCardModel { get; set; }
      public SignUserDocumentModel SignUserDocumentModel { get; set; }

   }
}
