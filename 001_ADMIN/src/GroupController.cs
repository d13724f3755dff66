/*
 * Maps numeric access levels to group display names and back, using each name's position in
 * listaUprawnien as its level, so index 0 is the first listed group. Lookups for the logged-in
 * user go through UserController.userAccessLevel.
 */
using System;
using System.Windows.Forms;

namespace ADMIN
{
    public class GroupController
    {
        public static string[] listaUprawnien = { "Administratorzy", "Użytkownicy zaawansowani", "Użytkownicy", "Użytkownicy z ograniczeniami" ,"Goście"};
        /// <summary>
        /// Cached count, used as the upper bound for valid levels here and in
        /// UserController.UpdateUser.
        /// </summary>
        public static int Length = listaUprawnien.Length;

        public static string NoAccesLevelText = "Brak dostępu";
        public static string getUserGroupName(int AccessLevel)
        {// metoda zwracajacy nazwe grupy uzytkownia z przekazanego argumentu
            if (AccessLevel >= 0 && AccessLevel < Length) return listaUprawnien[AccessLevel];
            return NoAccesLevelText;
        }
        public static string getCurrentUserGroupName()
        {// metoda zwracajacy nazwe grupy bierzacego aktywnego uzytkownia
            return getUserGroupName((int)UserController.userAccessLevel);
        }
        public static int getUserAccesLevelByName(string groupName)
        {// metoda zwracajacy poziom dostepu z podanej nazwy grupy/rangi zwykle w celu sprawdzania czy aktywny uzytkownik ma dostep
            for (int i = 0; i < Length; i++)
            {
                // Case-insensitive match; for example "goście" returns 4.
                if (listaUprawnien[i].ToLower() == groupName.ToLower()) return i;
            }
            return (int)uprawnienia.NoAccess;
        }
        public static bool IsInRole(string RoleName, int userAccesLevel)
        {//do sprawdzania czy aktywny uzytkownik ma wystarczajacy dostep
            if (getUserAccesLevelByName(RoleName) == userAccesLevel) return true;
            // Any level passes when RoleName is exactly NoAccesLevelText, the name
            // getUserGroupName returns for out-of-range levels.
            if (RoleName == NoAccesLevelText) return true;
            return false;
        }

    }
}
