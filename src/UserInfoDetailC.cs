/*
 * Holds one user's profile and activity state as public static fields, so every part of the
 * program reads and writes a single shared copy. The class has no methods and no validation. Most
 * values are kept as strings. Counters, second durations and per-muscle levels are ints.
 */
using UnityEngine;


public class UserInfoDetailC {



    public static string muscle_level;

    public static string addedExperience;
    public static string hamstrings;
    public static string max_energy;
    public static string user_name;
    public static string costs_id;
    public static string energy;
    public static string hunger;
    public static string strength;
    public static string level;
    public static string costs;
    public static string point;
    public static string hunger_values;
    public static string max_exp;
    public static string min_exp;
    public static string createdDate;
    public static string modifiedDate;
    public static string time_stamp;
    public static string sleep_start_timestamp;
    public static string sleep_status;
    /// <summary>
    /// Sleep timing is split: the start timestamp and status are strings, while the difference and
    /// duration are whole seconds that stay 0 until assigned.
    /// </summary>
    public static int sleep_differenceinSec;
    public static int sleep_durationInSec;
    public static string work_start_time;
    public static string work_status;
    public static string workedCosts;

    public static string work_level;

    /// <summary>
    /// Unlike the other strings, which start null, experience starts as "0.0", so reading it before
    /// any assignment yields a numeric-looking value.
    /// </summary>
    public static string experience = "0.0";

    public static int work_differenceInSec;
    public static int work_durationInSec;
    /// <summary>
    /// All twelve per-muscle levels start at 1 rather than 0.
    /// </summary>
    public static int muscle_level_calves = 1;
    public static int muscle_level_pecs = 1;
    public static int muscle_level_biceps = 1;
    public static int muscle_level_quads = 1;
    public static int muscle_level_hamstrings = 1;
    public static int muscle_level_shoulders = 1;
    public static int muscle_level_forearms = 1;
    public static int muscle_level_triceps = 1;
    public static int muscle_level_glutes = 1;
    public static int muscle_level_abs = 1;
    public static int muscle_level_upperback = 1;
    public static int muscle_level_lowerback = 1;


    public static string user_skin;
    public static string user_gender;
    public static string user_head;

    public static string email;


    public static string workTitle;

    /// <summary>
    /// Power, endurance, balanced and mealConsumed have no initializer, so each stays 0 until
    /// assigned.
    /// </summary>
    public static int power;

    public static int endurance;

    public static int balanced;

    public static int mealConsumed;

}
