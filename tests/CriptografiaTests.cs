/*
 * Checks the round trip of the Criptografia URL cipher. Encrypting and decrypting with the same
 * key gives the text back, and a different key does not. Only the first eight key characters
 * count, and a plus sign turned into a space by query-string parsing still decrypts.
 */
using System;
using Xunit;

namespace ZALVERIX.Tests
{
    public class CriptografiaTests
    {
        readonly Criptografia c = new Criptografia();

        [Fact]
        public void C1_EncryptsAndDecryptsAUrlValueWithAKey()
        {
            string cifrado = c.CriptografarURL("IDProcesso=42&Ano=2026", "chave123");
            Assert.NotEqual("IDProcesso=42&Ano=2026", cifrado);
            Assert.Equal("IDProcesso=42&Ano=2026", c.DescriptografarURL(cifrado, "chave123"));
        }

        [Fact]
        public void OnlyTheFirstEightCharactersOfTheKeyCountAndAShorterKeyFails()
        {
            // 'chave123-outra' and 'chave123' share their first eight characters, so text
            // encrypted with the longer key decrypts with the shorter one. 'curta' has only five
            // characters and is rejected.
            string cifrado = c.CriptografarURL("42", "chave123-outra");
            Assert.Equal("42", c.DescriptografarURL(cifrado, "chave123"));
            Assert.ThrowsAny<ArgumentException>(() => c.CriptografarURL("42", "curta"));
        }

        [Fact]
        public void DecryptingWithAnotherKeyDoesNotGiveTheValueBack()
        {
            string cifrado = c.CriptografarURL("IDProcesso=42", "chave123");
            string outro = null;
            // A wrong key may throw CryptographicException or may return other text. Both outcomes
            // pass, and outro stays null when the call throws.
            try { outro = c.DescriptografarURL(cifrado, "outra456"); }
            catch (System.Security.Cryptography.CryptographicException) { }
            Assert.NotEqual("IDProcesso=42", outro);
        }

        [Fact]
        public void APlusTurnedIntoASpaceByTheQueryStringStillDecrypts()
        {
            string cifrado = null;
            // Tries 'valor0', 'valor1' and so on until the cipher text contains a '+'. The loop is
            // needed because not every output has one.
            for (int i = 0; cifrado == null || !cifrado.Contains("+"); i++)
                cifrado = c.CriptografarURL("valor" + i, "chave123");
            string valor = c.DescriptografarURL(cifrado, "chave123");
            Assert.Equal(valor, c.DescriptografarURL(cifrado.Replace("+", " "), "chave123"));
        }
    }
}
