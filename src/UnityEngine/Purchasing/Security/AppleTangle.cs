using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// Convert.FromBase64String throws FormatException on malformed text. Because this runs in
        /// the static initializer, such a failure would show up as a TypeInitializationException on
        /// first use of the class.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("wf8WJkdvdNgimtWvbh0FWqWUfaG5UsOHPTXtnm2Geg8BJPG01UGVQriOsbi966Otv79BuruOvb+/QY6jPqqVbtf5Ksi3QErVM5D+GEn588EPjuZS5LqMMtYNMaNg281B2eDbAp7R2J7K1tueytbb0J7fzs7S193f92bIIY2q2x/JKneTvL2/vr8dPL+ojqq4veu6va2z/87O0tue7NHRyouMj4qOjYjkqbONi46MjoeMj4qOztLbnv3bzMrX2Nfd38rX0dCe/8s8v764t5Q49jhJ3dq7v44/TI6UuNfY193fytfR0J7/y8rW0czXysePjq+4veu6tK20/87O0tue99DdkI/Ejjy/yI6wuL3ro7G/v0G6ur28vxUdzyz57et/EZH/DUZFXc5zWB3ys7i3lDj2OEmzv7+7u769PL+/vuK4veujsLqouqqVbtf5Ksi3QErVMwBKzSVQbNqxdcfximYcgEfGQdV22TG2Cp5JdRKSntHOCIG/jjIJ/XHc0tuezcrf0NrfzNqeytvM082e37aVuL+7u7m8v6ig1srKzs2EkZHJmI6auL3rurWto//OztLbnv3bzMrJyZDfzs7S25Dd0dOR387O0tvd337djclJhLmS6FVksZ+wZATNp/ELMc0/3nil5beRLAxG+vZO3oYgq0uhOz07pSeD+YlMFyX+MJJqDy6sZvvAofLV7ij/N3rK3LWuPf85jTQ/2oudq/Wr56MNKklIIiBx7gR/5u6xI4NNlfeWpHZAcAsHsGfgomh1g4gn8pPGCVMyJWJNySVMyGzJjvF/kP4YSfnzwbbgjqG4veujnbqmjqiaXFVvCc5hsftfmXRP08ZTWQupqbu+vTy/sb6OPL+0vDy/v75aLxe3CaUDLfyarJR5saMI8yLg3Xb1PqnHnt/NzcvT282e393d287K39Dd287S257s0dHKnv3/jqCps46IjoqMg5jZnjSN1EmzPHFgVR2RR+3U5dqNiOSO3I+1jre4veu6uK286+2PrSsgxLIa+TXlaqiJjXV6sfNwqtdvkY4/fbi2lbi/u7u5vLyOPwikPw2e39Dant3bzMrX2Nfd38rX0dCezszf3crX3duezcrfytvT29DKzZCOuritvOvtj62Or7i967q0rbT/zs7K19jX3d/K257cx57f0Meezt/MynenzEvjsGvB4SVMm70E6zHz47NPoS9loPnuVbtT4Mc6k1WIHOny61Ls29LX39Dd257R0J7K1tfNnt3bzBZiwJyLdJtrZ7Fo1Wocmp2vSR8Snv3/jjy/nI6zuLeUOPY4SbO/v7/nGbu3wqn+6K+gym0JNZ2F+R1r0dLbnvfQ3ZCPmI6auL3rurWto//OtuCOPL+vuL3ro566PL+2jjy/uo6Snt3bzMrX2Nfd38rbns7R0tfdx448ugWOPL0dHr28v7y8v7yOs7i3Z4jBfznrZxknB4z8RWZrzyDAH+wLhBNKsbC+LLUPn6iQymuCs2XcqNDant3R0NrXytfR0M2e0diey83bytbRzNfKx4+ojqq4veu6va2z/841pzdgR/XSS7kVnI68VqaARu63bZQ49jhJs7+/u7u+jtyPtY63uL3r7hQ0a2RaQm63uYkOy8uf");
        private static int[] order = new int[] { 17,51,29,32,26,41,27,12,12,26,34,11,26,28,24,47,30,50,21,42,35,34,36,57,55,49,49,35,36,48,31,53,55,59,40,35,56,49,40,49,45,46,48,49,48,47,47,54,56,52,55,59,56,55,58,57,56,58,58,59,60 };
        private static int key = 190;

        public static byte[] Data() {
        	return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
