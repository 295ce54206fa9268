/*
 * Calls library code directly rather than through the ribbon: licence helpers before and after
 * keys are stored, a string encryption round trip, config saving, and an HTTP logging handler
 * sending a real request to the session's port. The config test points APPDATA at a fresh
 * temporary folder instead of using a session, so it starts with no config file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using LordaRo;
using MelnoRel.Ribbon;
using MelnoRel.Utils;
using Serilog;
using Serilog.Core;
using Serilog.Events;
using VelbeVan;
using Xunit;

namespace AldaRia.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void LicenseUtilsStatic_GivesTheLibrarysAnswers()
        {
            using (var s = new Session(document: null))
            {
                var lv = new LicenseUtils();
                Assert.Equal(Environment.MachineName, LicenseUtilsStatic.GetMachineID(lv));
                Assert.Equal("", LicenseUtilsStatic.NDGetUserData(lv));
                // With no keys stored, deactivation answers "ok"; once keys are stored at the next
                // step, the same call throws with the server's refusal, so the outcome depends on
                // whether keys exist.
                Assert.Equal("ok", LicenseUtilsStatic.DeactivateLicense(false));

                lv.QlmLicenseObject.StoreKeys("ABCD-1234", "EFGH-5678");
                var refusal = Assert.Throws<Exception>(() => LicenseUtilsStatic.DeactivateLicense(false));
                Assert.StartsWith("The licence server refused the request", refusal.Message);

                // Deleting the local keys reports success, and reading them back gives an empty
                // key, which proves the stored pair was removed.
                Assert.StartsWith("Lisensen er no deaktivert", LicenseUtilsStatic.DeleteAllLocalKeys());
                string key = null, computerKey = null;
                lv.QlmLicenseObject.ReadKeys(ref key, ref computerKey);
                Assert.Equal("", key);
            }
        }

        [Fact]
        public void Util_EncryptsAndDecryptsAString()
        {
            const string key = "0123456789abcdef";
            var secret = Util.EncryptString(key, "Hemmeleg nøkkel");
            Assert.NotEqual("Hemmeleg nøkkel", secret);
            Assert.Equal("Hemmeleg nøkkel", Util.DecryptString(key, secret));
            // Encrypting the same text with the same key gives the same result each time, so the
            // ciphertext can be compared directly.
            Assert.Equal(secret, Util.EncryptString(key, "Hemmeleg nøkkel"));
        }

        [Fact]
        public void ConfigStatic_SaveConfigReplacesTheSettingsAndRefusesBadJson()
        {
            var folder = Path.Combine(Path.GetTempPath(), "aldaria-" + Guid.NewGuid().ToString("N"));
            // Changing APPDATA affects the whole process; settings.json appearing under the new
            // folder shows the config code follows it.
            Environment.SetEnvironmentVariable("APPDATA", folder);
            Directory.CreateDirectory(Path.Combine(folder, "Jalvobex"));
            var file = Path.Combine(folder, "Jalvobex", "config.json");
            var config = new ConfigStatic(file);
            Assert.Equal("https://language-service.example", config.configDataStatic.host);
            Assert.True(File.Exists(Path.Combine(folder, "Jalvobex", "settings.json")));

            config.saveConfig("{\"host\":\"http://127.0.0.1\",\"port\":\"9000\",\"version\":\"1.0.0.45-key\"}");
            Assert.Equal("9000", config.configDataStatic.port);
            // A new ConfigStatic reading the same file sees port 9000, so the save reached disk
            // and was not just held in memory.
            Assert.Equal("9000", new ConfigStatic(file).configDataStatic.port);

            // Truncated JSON throws, and reloading afterwards still shows port 9000, so a failed
            // save leaves the file as it was.
            Assert.ThrowsAny<Exception>(() => config.saveConfig("{\"host\":"));
            Assert.Equal("9000", new ConfigStatic(file).configDataStatic.port);
        }

        /// <summary>
        /// Keeps each event's rendered message text so assertions can match whole log lines
        /// exactly.
        /// </summary>
        private class Sink : ILogEventSink
        {
            public readonly List<string> Lines = new List<string>();
            public void Emit(LogEvent logEvent) => Lines.Add(logEvent.RenderMessage());
        }

        [Fact]
        public void HttpLoggingHandler_LogsThePathAndBothBodies()
        {
            using (var s = new Session(document: null))
            {
                var sink = new Sink();
                s.Globals.logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Sink(sink).CreateLogger();
                var client = new HttpClient(new HttpLoggingHandler(s.Globals) { InnerHandler = new HttpClientHandler() });
                var url = "http://127.0.0.1:" + s.Port + "/translateText?stilmal=Moderat%20nynorsk&q=Jeg";
                var answer = client.PostAsync(url, new StringContent("forespurnad")).Result.Content.ReadAsStringAsync().Result;

                Assert.Contains("\"translatedText\":\"Eg\"", answer);
                Assert.Contains("POST http://127.0.0.1:" + s.Port + "/translateText", sink.Lines);
                Assert.DoesNotContain(sink.Lines, l => l.Contains("q=Jeg"));
                Assert.Contains("forespurnad", sink.Lines);
                Assert.Contains(answer, sink.Lines);
            }
        }
    }
}
