using System;

// Stand-in for the decryptor of the program's encrypted word lists (.sefl). Their encoding hides
// the program's own lists from a reader and is not decoded here: Decrypt always refuses, so
// GLS.ReadEncryptedFile returns false and the adverbs, clichés and dialogue tags lists start empty.
namespace smarteditlite
{
    public class SEEncrypt
    {
        public string Decrypt(string sText)
        {
            throw new NotSupportedException("Encrypted word lists are not decoded.");
        }
    }
}
