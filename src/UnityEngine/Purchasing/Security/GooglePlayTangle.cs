using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        /// <summary>
        /// Key bytes are kept scrambled in the build; they are only restored through Data().
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("TO7g+SCnjNIl2ZQLNJozDyTVdN0K1Q6epl4Ywu8BOZpp5iOTlBL/E6YpW6LbtKCa9D1SuFS50MThmOQQk26HRsTBKJwt8DvbHO2THOqsA1sAmL6ER+o1FXM4BG08H+SmsHIg9/BzfXJC8HN4cPBzc3LevJyro00zf82qR8vvRyLIv2C9tPpZQ3AEBTV7N+XiRZLuk3v4K3T6ZrxGsX5hi7LMpNI6WBZL1q4C0efW6H7YVlYQaDdr7kR0Xpcd5f0ZYIbuwuwBcALYaRStXN8eDpkQ6QPEY4W37+Xep0Lwc1BCf3R7WPQ69IV/c3Nzd3JxJrCzbmqbFzORJ+ghjOAzAsRu47aJ0DxHA/rjdxcbIPZortkyJlUxzFRZuyQRVM35JXBxc3Jz");
        private static int[] order = new int[] { 7,3,13,6,9,6,6,10,13,13,12,12,12,13,14 };
        private static int key = 114;

        /// <summary>
        /// Restores the bytes on every call, so callers that need them repeatedly should keep the
        /// result.
        /// </summary>
        public static byte[] Data() {
        	// The data, order and key must stay together as a set; changing one alone yields bytes
        	// that no longer validate receipts.
        	return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
