using UnityEngine;
using System;

public static class WeeklyPlant
{
    public static DayOfWeek FREEDAY = DayOfWeek.Friday;

    /// <summary>
    /// Midnight of the most recent FREEDAY, which is today if today is FREEDAY.
    /// </summary>
    static DateTime weekStarted
    {
        get
        {
            DateTime day = DateTime.Now.Date;
            while (day.DayOfWeek != FREEDAY)
                day = day.AddDays(-1);
            return day;
        }
    }

    public static PlantType plantOfTheWeek
    {
        get
        {
            // The day the week started on, and its year's 1 January, so a week started in late
            // December keeps last year's number and seed into January.
            DateTime weekStarted = WeeklyPlant.weekStarted;
            System.DateTime startOfYear = new DateTime(weekStarted.Year, 1, 1);
            // Shifts day-of-year, counted from 0, so week boundaries fall on FREEDAY. Example: Jan 1
            // on a Monday (1), FREEDAY Friday (5), Friday Jan 5 gives 4 + 1 - 5 = 0, week 0; Friday
            // Jan 12 gives 7, week 1.
            int weeks = (weekStarted.DayOfYear - 1 + (int)startOfYear.DayOfWeek - (int)FREEDAY) / 7;
            // Week plus the year it started in seeds Random, so every player gets the same plant
            // for the same week, and consecutive years differ.
            int index = weeks + weekStarted.Year;
            System.Random rand = new System.Random(index);
            // Enum order and count decide the pick; adding or reordering PlantType changes past
            // and future weekly plants.
            PlantType[] values = (PlantType[])System.Enum.GetValues(typeof(PlantType));
            return values[rand.Next(0, values.Length)];
        }
    }

    public static void grant(Nursery nursery, SeedPasser seedpasser, DataPasser datapasser)
    {
        if (seedpasser == null)
            seedpasser = SeedPasser.instance;
        if (seedpasser.seedCount == null)
            seedpasser.seedCountInit();
        if (datapasser == null)
            datapasser = DataPasser.instance;

        // Time elapsed since this week started.
        TimeSpan weekSinceStart = DateTime.Now - weekStarted;
        TimeSpan lastFreeSeedlingDeltaTime = DateTime.Now - datapasser.lastFreeSeedling;
        // A claim made after this week's start is nearer than the week start, so the seed was
        // already given.
        if (weekSinceStart > lastFreeSeedlingDeltaTime)
            return;

        // user doesn't have it yet

        nursery.popupFreeSeedling(plantOfTheWeek);

        // add to inventory

        if (seedpasser.seedCount.ContainsKey(plantOfTheWeek))
            seedpasser.seedCount[plantOfTheWeek]++;
        else
            seedpasser.seedCount.Add(plantOfTheWeek, 1);
        // Inventory is saved before the claim time; a failure between the two saves leaves the
        // claim open to repeat.
        DataManager.SaveSeedCounts(seedpasser);

        {
            datapasser.lastFreeSeedling = DateTime.Now;
            DataManager.SaveLocks(datapasser);
        }

        nursery.markDirty();
    }

}
