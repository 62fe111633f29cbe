/*
 * Tests messages between users. A message is sent to a user by name, then read through unread and
 * total counts for receiver and sender, listed by box, marked as read and deleted. It is also
 * filtered by subject, date or sender within one municipality. Each test creates its own users
 * with unique names, because the destination is given by name.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace ZALVERIX.Tests
{
    public class MensagemTests
    {
        /// <summary>
        /// Twelve hex characters of a fresh GUID, making logins and names unique.
        /// </summary>
        static string G() => Guid.NewGuid().ToString("N").Substring(0, 12);

        /// <summary>
        /// Creates a user in the given municipality and returns the new ID. The login is 'mg' plus
        /// a fresh suffix.
        /// </summary>
        static int NovoUsuario(string nome, int prefeitura = 1) =>
            new Usuario().IncluirUsuario(prefeitura, "Administrador", "mg" + G(), "senha", nome, "Assessor", "", "", "", "", "", "", "", "", "", "SP", "", "", "", "", "", "", "SIM", "NAO", "NAO");

        static int[] Ids(DsMensagemJU ds) => ds.TbMensagemJU.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["IDMensagem"])).ToArray();

        [Fact]
        public void O3_EnviaLeExcluiMensagem()
        {
            var m = new Mensagem();
            string nome = "Destino " + G();
            int de = NovoUsuario("Remetente " + G()), para = NovoUsuario(nome);
            // The destination is given by name, not by ID; the ID in para is used only to read
            // counts.
            m.EnviarMensagem(1, de, nome, "Reuniao", "Amanha as 10h");

            // ContarMensagemRecebida counts unread received messages and PegaTotalMensagemRecebida
            // counts all of them. Both are 1 until the status change below separates them.
            Assert.Equal(1, m.ContarMensagemRecebida(para));
            Assert.Equal(1, m.PegaTotalMensagemRecebida(para));
            Assert.Equal(1, m.PegaTotalMensagemEnviada(de));
            Assert.Equal(0, m.PegaTotalMensagemRecebida(de));
            // Box 1 holds received messages and box 2 sent ones. The message appears in the
            // receiver's box 1 and the sender's box 2, never in the sender's box 1.
            int id = Ids(m.ListarMensagem(para, 1)).Single();
            Assert.Equal(new[] { id }, Ids(m.ListarMensagem(de, 2)));
            Assert.Empty(m.ListarMensagem(de, 1).TbMensagemJU.Rows);

            DataRow r = m.PegaDadosMensagem(id).TbMensagemJU.Rows[0];
            Assert.Equal("Reuniao", r["Assunto"]);
            Assert.Equal(nome, r["NomeDestino"]);
            Assert.Equal("Amanha as 10h", m.TextoMensagem(id));

            m.AlterarStatusMensagem(id);
            Assert.Equal(0, m.ContarMensagemRecebida(para));
            Assert.Equal(1, m.PegaTotalMensagemRecebida(para));

            // Deleting removes the message from the receiver's total and the sender's total alike.
            m.ExcluirMensagem(id);
            Assert.Empty(m.ListarMensagem(para, 1).TbMensagemJU.Rows);
            Assert.Equal(0, m.PegaTotalMensagemRecebida(para));
            Assert.Equal(0, m.PegaTotalMensagemEnviada(de));
        }

        [Fact]
        public void O4_FiltraPorAssuntoDataERemetente()
        {
            var m = new Mensagem();
            string g = G(), remetente = "Rem " + g, para = "Para " + g;
            int de = NovoUsuario(remetente);
            NovoUsuario(para);
            m.EnviarMensagem(1, de, para, "Assunto " + g, "texto 1");
            m.EnviarMensagem(1, de, para, "Outro " + g, "texto 2");
            // Both IDs, in the order the sent list returns them. The filter results below must
            // come back in that same order.
            int[] ids = Ids(m.ListarMensagem(de, 2));
            // a namesake sender of another municipality
            m.EnviarMensagem(2, NovoUsuario(remetente, 2), para, "Assunto " + g, "texto 3");

            // Filter 1 searches subjects. g matches both messages, while 'Assunto ' + g matches
            // only ids[1]. The municipality 2 message with the same subject stays out.
            Assert.Equal(ids, Ids(m.ListarMensagemPorFiltro(1, g, 1)));
            Assert.Equal(new[] { ids[1] }, Ids(m.ListarMensagemPorFiltro(1, "Assunto " + g, 1)));
            // Filter 2 takes a dd/MM/yyyy date. Today's results must contain both IDs, among any
            // other messages of the day, and yesterday's results must not contain ids[0].
            Assert.Subset(Ids(m.ListarMensagemPorFiltro(1, DateTime.Now.ToString("dd/MM/yyyy"), 2)).ToHashSet(), ids.ToHashSet());
            Assert.DoesNotContain(ids[0], Ids(m.ListarMensagemPorFiltro(1, DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy"), 2)));
            // Filter 3 matches the sender's name. The municipality argument leaves out the
            // municipality 2 namesake, so only the two IDs remain.
            DsMensagemJU porRem = m.ListarMensagemPorFiltro(1, remetente, 3);
            Assert.Equal(ids, Ids(porRem));
            Assert.Equal(remetente, porRem.TbMensagemJU.Rows[0]["Remetente"]);
            // another IDFiltro sends an empty text, which runs as nothing
            Assert.Empty(m.ListarMensagemPorFiltro(1, g, 0).TbMensagemJU.Rows);

            // After one deletion, the subject filter returns only the remaining message.
            m.ExcluirMensagem(ids[0]);
            Assert.Equal(new[] { ids[1] }, Ids(m.ListarMensagemPorFiltro(1, g, 1)));
        }
    }
}
