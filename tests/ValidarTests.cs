/*
 * Tests Validar's checks on CPF and CNPJ numbers (Brazilian tax ids with two check digits), dates,
 * money values, numbers, phones and emails, plus the static Format. Expected formatted strings are
 * built with ToString in the current culture, so they pass under any decimal separator.
 */
using Xunit;

namespace ZALVERIX.Tests
{
    public class ValidarTests
    {
        readonly Validar v = new Validar();

        [Fact]
        public void V1_ValidatesDocumentsDatesValuesNumbersPhonesEmailsAndFormats()
        {
            Assert.True(v.ValidaCPF("52998224725"));
            Assert.True(v.ValidaCNPJ("11222333000181"));
            Assert.True(v.ValidaDatas("01/02/2026"));
            Assert.True(v.ValidaValores("1.234,56"));
            Assert.True(v.ValidaValores1("123-4/2026"));
            Assert.True(v.ValidaNumero("2026"));
            Assert.True(v.ValidaFone("(11)4321-1234"));
            Assert.True(v.ValidaEmail("ana@prefeitura.gov.br"));
            // Default is two decimal places and the extra digits are dropped rather than rounded:
            // 2.71828 gives 2.71, where rounding would give 2.72.
            Assert.Equal((2.71).ToString(), Validar.Format(2.71828));
            Assert.Equal((2.718).ToString(), Validar.Format(2.71828, 3));
            // the cents are kept (0.29 * 100 is 28.999... in binary) and always shown
            Assert.Equal((0.29).ToString("F2"), Validar.Format(0.29));
            // Whole tenths still show two places: 1.5 becomes "1.50" in this culture.
            Assert.Equal((1.5).ToString("F2"), Validar.Format(1.5));
            Assert.Equal((1.15).ToString("F2"), Validar.Format(1.15, 2));
        }

        [Fact]
        public void CpfAndCnpjRejectWrongCheckDigitsLengthAndRepeatedDigits()
        {
            // Changing the tenth digit breaks the first check digit; changing the last one breaks
            // the second.
            Assert.False(v.ValidaCPF("52998224735"));  // first check digit wrong
            Assert.False(v.ValidaCPF("52998224726"));  // second check digit wrong
            Assert.False(v.ValidaCPF("11111111111"));  // passes the maths, repeated digits
            Assert.False(v.ValidaCPF("5299822472"));
            Assert.False(v.ValidaCNPJ("11222333000191"));
            Assert.False(v.ValidaCNPJ("11222333000182"));
            Assert.False(v.ValidaCNPJ("1122233300018"));
        }

        [Fact]
        public void CharacterChecksRejectForeignCharactersAndShortInput()
        {
            // Dates need a two-digit day and month separated by slashes.
            Assert.False(v.ValidaDatas("1/2/2026"));
            Assert.False(v.ValidaDatas("01-02-2026"));
            Assert.False(v.ValidaValores(""));
            Assert.False(v.ValidaValores("12a"));
            // ValidaValores1 accepts '-' and '/' but not ','.
            Assert.False(v.ValidaValores1("12,5"));
            Assert.False(v.ValidaNumero("12.5"));
            Assert.False(v.ValidaFone("4321-12"));
            Assert.False(v.ValidaFone("4321 1234"));
        }

        [Fact]
        public void EmailNeedsTextBeforeTheAtAndADottedDomain()
        {
            // Each case lacks one part: text before '@', an '@', text before the domain's first
            // dot, text after its last dot, or a non-empty label between dots.
            Assert.False(v.ValidaEmail("@prefeitura.gov.br"));
            Assert.False(v.ValidaEmail("ana.prefeitura@gov"));
            Assert.False(v.ValidaEmail("ana@.gov.br"));
            Assert.False(v.ValidaEmail("ana@gov."));
            Assert.False(v.ValidaEmail("ana@gov..br"));
        }
    }
}
