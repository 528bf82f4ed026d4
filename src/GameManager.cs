/*
 * Persistent singleton that holds session state shared across screens: login credentials, user id,
 * avatar choices, status counters and lists of records built from web-service replies. The nested
 * classes only hold data, and most of their values are kept as strings, so callers must parse any
 * numeric field. Helper methods show or hide GameObjects and popups, and the popup helpers also
 * switch the UI and top-down cameras through MainScriptReference. Assigning UserId starts
 * WebServiceManager's repeating user-info refresh, and a blocking probe request sets the static
 * internetAvailability flag.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Collections.Generic;

public class GameManager : MonoBehaviour {

    #region Singleton

    private static GameManager _instance = null;

    /// <summary>
    /// Finds the instance lazily: first by searching the scene, then by creating a GameObject named
    /// GameManager that is kept across scene loads. Callers can therefore use GameManager.instance
    /// before any copy in the scene has woken.
    /// </summary>
    public static GameManager instance
    {
        get
        {
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(GameManager)) as GameManager;

                if (!_instance)
                {
                    var obj = new GameObject();

                    obj.name = "GameManager";

                    _instance = obj.AddComponent(typeof(GameManager)) as GameManager;

                    DontDestroyOnLoad(obj);
                }

            }

            return _instance;
        }
    }

    /// <summary>
    /// The first instance to wake takes the static slot and is kept across loads. A later duplicate
    /// destroys its own GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(gameObject);
        }
        // These two settings run in every Awake, including a duplicate's, because Destroy only
        // takes effect at the end of the frame. They keep the screen from sleeping and request 50
        // frames per second.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 50;
    }

    #endregion Singleton

    #region Variable_Declaration

    /// <summary>
    /// ActivatePopUp sets this true and DeactivatePopUp sets it false. The plain Activate and
    /// Deactivate calls leave it unchanged.
    /// </summary>
    internal bool isPopUP;
    internal bool isUserStarving;
    public UIPlaySound playSound;
    /// <summary>
    /// WorkScreenHandler.LockPanel sets this true and UnlockPanel sets it false.
    /// </summary>
    internal bool constraint;
    internal bool isCreateAccountBtnClicked = false;

    internal int noOfTimerCount = 6;


    public enum TrainState
    {
        selection,
        functional,
        animation
    }

    /// <summary>
    /// Public field, so Unity can set its starting value in the Inspector. Without that it starts
    /// at selection, the first member.
    /// </summary>
    public TrainState trainState;

    private string animName;

    private string forgottenUsername;
    private string forgottenEmail;


    #region API_CALL_DATA
    /// <summary>
    /// The string values start null, except the user id below. The two int values start at 0.
    /// </summary>
    private string _email;
    private string _password;

    private string _userName;
    /// <summary>
    /// Starts as an empty string rather than null, so reading UserId before it is ever set returns
    /// a non-null value.
    /// </summary>
    private string _userId = string.Empty;
    private string _gender;
    private int _skinType;
    private int _faceType;

    #endregion API_CALL_DATA

    #region MEAL_SNACK_DATA_DECLARATION

    /// <summary>
    /// One meal or snack record. The four text fields stay strings and only totalTimeInSec is an
    /// int. Values are taken in constructor parameter order.
    /// </summary>
    public class GettingMealSnackEntity
    {

        private string _meal_snack;
        private string _status;
        private string _date_time_track;
        private string _level;
        private int _totalTimeInSec;


        public GettingMealSnackEntity(string meal_snack, string status, string date_time_track, string level, int totalTimeInSec)
        {

            this._meal_snack = meal_snack;
            this._status = status;
            this._date_time_track = date_time_track;
            this._level = level;
            this._totalTimeInSec = totalTimeInSec;
        }

        public string level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public string date_time_track
        {
            get
            {
                return _date_time_track;
            }
            set
            {
                _date_time_track = value;
            }
        }

        public string status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string meal_snack
        {
            get
            {
                return _meal_snack;
            }
            set
            {
                _meal_snack = value;
            }
        }

        public int totalTimeInSec
        {
            get
            {
                return _totalTimeInSec;
            }
            set
            {
                _totalTimeInSec = value;
            }
        }
    }


    /// <summary>
    /// Data for using a meal or snack. The constructor takes eight strings in this order: level,
    /// food_type, meal_snack, cost, user_id, foodCategory, hungerValue, energyValue. Because all
    /// eight share one type, swapped arguments still compile.
    /// </summary>
    public class UseMealSnack
    {
        private string _level;
        private string _food_type;
        private string _meal_snack;
        private string _cost;
        private string _user_id;
        private string _foodCategory;
        private string _hungerValue;
        private string _energyValue;



        public UseMealSnack(string level, string food_type, string meal_snack, string cost, string user_id, string foodCategory, string hungerValue, string energyValue)
        {
            this._level = level;
            this._food_type = food_type;
            this._meal_snack = meal_snack;
            this._cost = cost;
            this._user_id = user_id;
            this._foodCategory = foodCategory;
            this._hungerValue = hungerValue;
            this._energyValue = energyValue;
        }

        public string level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public string hungerValue
        {
            get
            {
                return _hungerValue;
            }
            set
            {
                _hungerValue = value;
            }
        }

        public string energyValue
        {
            get
            {
                return _energyValue;
            }
            set
            {
                _energyValue = value;
            }
        }

        public string food_type
        {
            get
            {
                return _food_type;
            }
            set
            {
                _food_type = value;
            }
        }

        public string meal_snack
        {
            get
            {
                return _meal_snack;
            }
            set
            {
                _meal_snack = value;
            }
        }

        public string cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        public string user_id
        {
            get
            {
                return _user_id;
            }
            set
            {
                _user_id = value;
            }
        }

        public string foodCategory
        {
            get
            {
                return _foodCategory;
            }
            set
            {
                _foodCategory = value;
            }
        }
    }

    /// <summary>
    /// Data for locking a meal or snack. The constructor starts with date_time_track, then status,
    /// then level, which differs from the field order. Positional calls must follow the
    /// constructor, not the field list.
    /// </summary>
    public class LockMealSnack
    {
        private string _level;
        private string _date_time_track;
        private string _status;
        private string _cost;
        private string _energy;
        private string _hunger;


        public LockMealSnack(string date_time_track, string status, string level, string cost, string energy, string hunger)
        {

            this._date_time_track = date_time_track;
            this._status = status;
            this._level = level;
            this._cost = cost;
            this._energy = energy;
            this._hunger = hunger;

        }

        public string level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public string date_time_track
        {
            get
            {
                return _date_time_track;
            }
            set
            {
                _date_time_track = value;
            }
        }

        public string status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        public string energy
        {
            get
            {
                return _energy;
            }
            set
            {
                _energy = value;
            }
        }

        public string hunger
        {
            get
            {
                return _hunger;
            }
            set
            {
                _hunger = value;
            }
        }

    }

    /// <summary>
    /// None of these lists or records is created in this class; each holds whatever the code that
    /// fills it assigns.
    /// </summary>
    public List<GettingMealSnackEntity> gettingMealSnackList;
    public UseMealSnack useMealSnack;
    public LockMealSnack lockMealSnack;

    #endregion MEAL_SNACK_DATA_DECLARATION

    #region SUPPLEMENT_DATA_DECLARATION

    /// <summary>
    /// Catalogue entry for a supplement. id, name, cost and quantity are all strings, in
    /// constructor order.
    /// </summary>
    public class SupplementEntity
    {
        private string _id;
        private string _name;
        private string _cost;
        private string _quantity;

        public SupplementEntity(string id, string name, string cost, string quantity)
        {
            this._id = id;
            this._name = name;
            this._cost = cost;
            this._quantity = quantity;
        }

        public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        public string quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

    }

    /// <summary>
    /// A user's supplement record, with difference, shots and timestamp kept as strings.
    /// Constructor order is difference, name, cost, quantity, shots, user_id, timestamp.
    /// </summary>
    public class UserSupplementEntity
    {
        private string _difference;
        private string _name;
        private string _cost;
        private string _quantity;
        private string _shots;
        private string _user_id;
        private string _timestamp;



        public UserSupplementEntity(string difference, string name, string cost, string quantity, string shots, string user_id, string timestamp)
        {

            this._difference = difference;
            this._name = name;
            this._cost = cost;
            this._quantity = quantity;
            this._shots = shots;
            this._user_id = user_id;
            this._timestamp = timestamp;


        }

  

        public string difference
        {
            get
            {
                return _difference;
            }
            set
            {
                _difference = value;
            }
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        public string quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        public string shots
        {
            get
            {
                return _shots;
            }
            set
            {
                _shots = value;
            }
        }

        public string user_id
        {
            get
            {
                return _user_id;
            }
            set
            {
                _user_id = value;
            }
        }

        public string timestamp
        {
            get
            {
                return _timestamp;
            }
            set
            {
                _timestamp = value;
            }
        }
    }

    /// <summary>
    /// Data for adding a supplement. The constructor takes user_id first, then cost, name, quantity
    /// and shots, an order that matches neither the fields nor the properties.
    /// </summary>
    public class AddSupplementData
    {
        private string _name;
        private string _cost;
        private string _quantity;
        private string _shots;
        private string _user_id;

        public AddSupplementData(string user_id, string cost, string name, string quantity, string shots)
        {
            this._name = name;
            this._cost = cost;
            this._quantity = quantity;
            this._shots = shots;
            this._user_id = user_id;
        }

        public string name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        public string cost
        {
            get
            {
                return _cost;
            }
            set
            {
                _cost = value;
            }
        }

        public string quantity
        {
            get
            {
                return _quantity;
            }
            set
            {
                _quantity = value;
            }
        }

        public string shots
        {
            get
            {
                return _shots;
            }
            set
            {
                _shots = value;
            }
        }

        public string user_id
        {
            get
            {
                return _user_id;
            }
            set
            {
                _user_id = value;
            }
        }
    }

    public List<SupplementEntity> allSupplementList;
    public List<UserSupplementEntity> userSupplementList;
    public AddSupplementData addSupplementData;

    #endregion SUPPLEMENT_DATA_DECLARATION

    #region MEAL_SNACK_CHECK_DATA_DECLARATION
    
    /// <summary>
    /// Values from checking a meal or snack: hunger, energy, level and unlock cost, all as strings.
    /// </summary>
    public class CheckMealSnack
    {
        private string _snack_hunger;
        private string _snack_energy;
        private string _level;
        private string _unlock_cost;

        public CheckMealSnack(string snack_hunger, string snack_energy, string level, string unlock_cost)
        {
            this._snack_hunger = snack_hunger;
            this._snack_energy = snack_energy;
            this._level = level;
            this._unlock_cost = unlock_cost;
        }

        public string snack_hunger
        {
            get
            {
                return _snack_hunger;
            }
            set
            {
                _snack_hunger = value;
            }
        }

        public string snack_energy
        {
            get
            {
                return _snack_energy;
            }
            set
            {
                _snack_energy = value;
            }
        }

        public string level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public string unlock_cost
        {
            get
            {
                return _unlock_cost;
            }
            set
            {
                _unlock_cost = value;
            }
        }
    }

    public CheckMealSnack checkMealSnack;
    
    #endregion MEAL_SNACK_CHECK_DATA_DECLARATION

    #region UPGRADE_MEAL_SNACK_DATA_DECLARATION
    
    /// <summary>
    /// Has the same four text fields as GettingMealSnackEntity but no time total. Instances fill
    /// upgradeMealSnackkList.
    /// </summary>
    public class UpgradeMealSnackEntity
    {
        private string _meal_snack;
        private string _status;
        private string _date_time_track;
        private string _level;

        public UpgradeMealSnackEntity(string meal_snack, string status, string date_time_track, string level)
        {

            this._meal_snack = meal_snack;
            this._status = status;
            this._date_time_track = date_time_track;
            this._level = level;
        }

        public string level
        {
            get
            {
                return _level;
            }
            set
            {
                _level = value;
            }
        }

        public string date_time_track
        {
            get
            {
                return _date_time_track;
            }
            set
            {
                _date_time_track = value;
            }
        }

        public string status
        {
            get
            {
                return _status;
            }
            set
            {
                _status = value;
            }
        }

        public string meal_snack
        {
            get
            {
                return _meal_snack;
            }
            set
            {
                _meal_snack = value;
            }
        }

    }

    public List<UpgradeMealSnackEntity> upgradeMealSnackkList;
    
    #endregion UPGRADE_MEAL_SNACK_DATA_DECLARATION

    #region MUSCLE_DATA_DECLARATION
    
    /// <summary>
    /// Pairs a muscle id with its display name, both strings.
    /// </summary>
    public class GetMuscleNameEntity
    {
        
        private string _muscle_id;
        private string _muscle_name;
        
        public GetMuscleNameEntity( string muscle_id, string muscle_name )
        {
            
            this._muscle_id = muscle_id;
            this._muscle_name = muscle_name;
        }
        
        public string muscle_id
        {
            get
            {
                return _muscle_id;
            }
            set
            {
                _muscle_id = value;
            }
        }
        
        public string muscle_name
        {
            get
            {
                return _muscle_name;
            }
            set
            {
                _muscle_name = value;
            }
        }
    }
    
    #endregion MUSCLE_DATA_DECLARATION

    #region EXERCISE_DATA_DECLARATION
    
    /// <summary>
    /// Exercise entry with a name, an id and a type string. The constructor takes the name before
    /// the id.
    /// </summary>
    public class GetExerciseNameEntity
    {
        
        private string _exe_name;
        private string _exe_id;
        private string _type;
        
        public GetExerciseNameEntity( string exe_name, string exe_id, string type )
        {
            
            this._exe_name = exe_name;
            this._exe_id = exe_id;
            this._type = type;
        }
        
        public string exe_name
        {
            get
            {
                return _exe_name;
            }
            set
            {
                _exe_name = value;
            }
        }
        
        public string exe_id
        {
            get
            {
                return _exe_id;
            }
            set
            {
                _exe_id = value;
            }
        }
        
        public string type
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }
        
    }
    
    /// <summary>
    /// Two separate lists use the same GetExerciseNameEntity type. The code that fills them decides
    /// which list each entry goes into.
    /// </summary>
    public List<GetMuscleNameEntity> getMuscleNameEntityList;
    public List<GetExerciseNameEntity> getExerciseNameEntityList;
    public List<GetExerciseNameEntity> getCardioEExerciseNameEntityList;

    #endregion EXERCISE_DATA_DECLARATION

    #region  USER_POTENTIAL_DATA_DECLARATION
    
    /// <summary>
    /// Repetition and weight data for one exercise. The constructor takes id first, then exe_id,
    /// repetition and weight.
    /// </summary>
    public class CheckUserPotential
    {
        private string _exe_id;
        private string _repetition;
        private string _weight;
        private string _id;

       	public CheckUserPotential(string id,string exe_id, string repetition, string weight)
        {
           
            this._exe_id = exe_id;
            this._repetition = repetition;
            this._weight = weight;
            this._id = id;
        }
        
         public string id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }
        
        public string exe_id
        {
            get
            {
                return _exe_id;
            }
            set
            {
                _exe_id = value;
            }
        }
        
        public string repetition
        {
            get
            {
                return _repetition;
            }
            set
            {
                _repetition = value;
            }
        }
        
        public string weight
        {
            get
            {
                return _weight;
            }
            set
            {
                _weight = value;
            }
        }
        
    }

    public CheckUserPotential checkUserPotential;
    
    #endregion USER_POTENTIAL_DATA_DECLARATION
    
	#region SLEEP_DATA_DECLARATION
	
	/// <summary>
	/// Sleep session data: start timestamp, duration and status, each kept as a string.
	/// </summary>
	public class SleepUser
	{
		
		private string _sleep_start_timestamp;
		private string _sleep_duration;
		private string _sleep_status;
		
		public SleepUser(  string sleep_start_timestamp, string sleep_duration, string sleep_status )
		{
			
			this._sleep_start_timestamp = sleep_start_timestamp;
			this._sleep_duration = sleep_duration;
			this._sleep_status = sleep_status;
			
		}
		
		public string sleep_start_timestamp
		{
			get
			{
				return _sleep_start_timestamp;
			}
			set
			{
				_sleep_start_timestamp = value;
			}
		}
		
		public string sleep_duration
		{
			get
			{
				return _sleep_duration;
			}
			set
			{
				_sleep_duration = value;
			}
		}
		
		public string sleep_status
		{
			get
			{
				return _sleep_status;
			}
			set
			{
				_sleep_status = value;
			}
		}
		
	}
	
	public SleepUser sleepUser;
	
	#endregion SLEEP_DATA_DECLARATION
	
	#region RUNING_SUPPLEMENT_DETAIL_DATA_DECLARATION
	
	/// <summary>
	/// Running supplement state. The seven energy, strength, name and status values are strings.
	/// The three timing values are floats taken from the last three constructor parameters.
	/// remainingTimePercentage is assigned through its property, which writes the same backing
	/// field a direct assignment would.
	/// </summary>
	public class RuningSupplementDetail
	{
		
		private string _energy;
		private string _strength;
		private string _base_max_energy;
		private string _base_energy;
		private string _max_energy;
		private string _name;
		private string _status;
		
		
		public RuningSupplementDetail(  string energy, string strength, string base_max_energy, string base_energy, string max_energy, string name, string status,float totalRemainSeconds,float hours,float remainingTimePercentage )
		{
			
			this._energy = energy;
			this._strength = strength;
			this._base_max_energy = base_max_energy;
			this._base_energy = base_energy;
			this._max_energy = max_energy;
			this._name = name;
			this._status = status;
			this._totalRemainSeconds = totalRemainSeconds;
			this._hours = hours;
			this.remainingTimePercentage = remainingTimePercentage;
		}
		
		public string energy
		{
			get
			{
				return _energy;
			}
			set
			{
				_energy = value;
			}
		}
		
		public string strength
		{
			get
			{
				return _strength;
			}
			set
			{
				_strength = value;
			}
		}
		
		public string base_max_energy
		{
			get
			{
				return _base_max_energy;
			}
			set
			{
				_base_max_energy = value;
			}
		}
		
		public string base_energy
		{
			get
			{
				return _base_energy;
			}
			set
			{
				_base_energy = value;
			}
		}
		
		public string max_energy
		{
			get
			{
				return _max_energy;
			}
			set
			{
				_max_energy = value;
			}
		}
		
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		
		public string status
		{
			get
			{
				return _status;
			}
			set
			{
				_status = value;
			}
		}

		private float _totalRemainSeconds;
		
		public float totalRemainSeconds {
			get {
				return _totalRemainSeconds;
			}
			set {
				_totalRemainSeconds = value;
			}
		}
		
		private float _hours;
		
		public float hours {
			get {
				return _hours;
			}
			set {
				_hours = value;
			}
		}

        private float _remainingTimePercentage;

        public float remainingTimePercentage
        {
            get
            {
                return _remainingTimePercentage;
            }
            set
            {
                _remainingTimePercentage = value;
            }
        }
		
		
	}
	
	public RuningSupplementDetail runingSupplementDetail;
	
	#endregion RUNING_SUPPLEMENT_DETAIL_DATA_DECLARATION
	
	#region GET_ACCESSORIES_DATA_DECLARATION
	
	/// <summary>
	/// Accessory name and level, as strings.
	/// </summary>
	public class GetAccessories
	{
		
		private string _name;
		private string _level;
		
		public GetAccessories( string name, string level)
		{
			
			this._name = name;
			this._level = level;
           
		}
		
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		
		public string level
		{
			get
			{
				return _level;
			}
			set
			{
				_level = value;
			}
		}
	}
	
	public List<GetAccessories> getAccessoriesList;
	#endregion GET_ACCESSORIES_DATA_DECLARATION
	
	#region USER_GET_ACCES_COST_DATA_DECLARATION
	
	/// <summary>
	/// Accessory cost details: name, level, maximum energy and cost, all strings in constructor
	/// order.
	/// </summary>
	public class UserGetAccesCost
	{
		
		private string _name;
		private string _level;
		private string _energy_max;
		private string _cost;
		
		public UserGetAccesCost( string name, string level, string energy_max, string cost)
		{
			
			this._name = name;
			this._level = level;
			this._energy_max = energy_max;
			this._cost = cost;
		}
		
		public string name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}
		
		public string level
		{
			get
			{
				return _level;
			}
			set
			{
				_level = value;
			}
		}
		
		public string energy_max
		{
			get
			{
				return _energy_max;
			}
			set
			{
				_energy_max = value;
			}
		}
		
		public string cost
		{
			get
			{
				return _cost;
			}
			set
			{
				_cost = value;
			}
		}
	}
	
	public UserGetAccesCost userGetAccesCost;
	#endregion USER_GET_ACCES_COST_DATA_DECLARATION

    #endregion Variable_Declaration
    
    #region GETTERS_SETTERS

    public string AnimName
    {
        get
        {
            return animName;
        }
        set
        {
            animName = value;
        }
    }

    public string ForgottenUsername
    {
        get
        {
            return forgottenUsername;
        }
        set
        {
            forgottenUsername = value;
        }
    }

    public string ForgottenEmail
    {
        get
        {
            return forgottenEmail;
        }
        set
        {
            forgottenEmail = value;
        }
    }

    /// <summary>
    /// These are plain get/set wrappers. The password stays in memory as an ordinary string for as
    /// long as the singleton lives, which spans scene loads.
    /// </summary>
    public string email
    {
        get
        {
            return _email;
        }
        set
        {
            _email = value;
        }
    }

    public string password
    {
        get
        {
            return _password;
        }
        set
        {
            _password = value;
        }
    }

    public string UserName
    {
        get
        {
            return _userName;
        }
        set
        {
            _userName = value;
        }
    }

    /// <summary>
    /// Every assignment, even of the same value, stores the id and then calls WebServiceManager's
    /// StartRepeatingUserInfoDetailInBackground once. Setting UserId therefore needs that manager
    /// to be reachable.
    /// </summary>
    public string UserId
    {
        get
        {
            return _userId;
        }
        set
        {
            _userId = value;
            WebServiceManager.instance.StartRepeatingUserInfoDetailInBackground();
        }
    }

    public string gender
    {
        get
        {
            return _gender;
        }
        set
        {
            _gender = value;
        }
    }

    /// <summary>
    /// skinType and faceType hold ints and stay 0 until assigned.
    /// </summary>
    public int skinType
    {
        get
        {
            return _skinType;
        }
        set
        {
            _skinType = value;
        }
    }

    public int faceType
    {
        get
        {
            return _faceType;
        }
        set
        {
            _faceType = value;
        }
    }

		/// <summary>
		/// Auto-properties with no extra logic. Each starts at 0 until assigned.
		/// </summary>
		public int hungerStatus
		{
			get;
			set;
		}
		
		public int restoreStatus
		{
			get;
			set;
		}


	public int costToRestore
		{
			get;
			set;
		}

	public int costToRevive
		{
			get;
			set;
		}

    #endregion GETTERS_SETTERS

    /// <summary>
    /// Hides each GameObject in order. With no arguments nothing happens. A null element throws,
    /// and the elements after it are not processed.
    /// </summary>
    public void Deactivate(params GameObject[] list)
    {
        for (var i = 0; i < list.Length; i++)
            list[i].SetActive(false);
    }

    /// <summary>
    /// Shows each GameObject. Unlike ActivatePopUp, it neither sets isPopUP nor changes the
    /// cameras.
    /// </summary>
    public void Activate(params GameObject[] list)
    {
        for (var i = 0; i < list.Length; i++)
            list[i].SetActive(true);
    }

    /// <summary>
    /// Clears the popup flag, hides the objects, then turns both cameras back on through
    /// BlockInputTopDown(false).
    /// </summary>
    public void DeactivatePopUp(params GameObject[] list)
    {
        isPopUP = false;
        for (var i = 0; i < list.Length; i++)
            list[i].SetActive(false);
        // Runs after the hiding, so the cameras come back on only once the popup objects are
        // inactive.
        BlockInputTopDown(false);
    }

    /// <summary>
    /// Marks a popup as open and shows the objects. It then keeps the UI camera on and turns the
    /// top-down camera off, so only the UI camera is active while the popup is up.
    /// </summary>
    public void ActivatePopUp(params GameObject[] list)
    {
        isPopUP = true;
        for (var i = 0; i < list.Length; i++)
            list[i].SetActive(true);
        BlockInputTopDown(true);
    }


    /// <summary>
    /// Instantiates the prefab and makes it a child of parent. Assigning transform.parent keeps the
    /// world pose, so the prefab's local position, rotation, scale and layer are copied onto the
    /// copy afterwards. The child then sits under the parent the way the prefab is laid out.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var go = Instantiate(prefab) as GameObject;

        // A null parent skips all placement, and the copy is returned unparented. A failed cast
        // leaves go null, and null is returned.
        if (go != null && parent != null)
        {
            var t = go.transform;
            // The parent must be set first, because the local values below only mean something
            // once the child sits under the new parent.
            t.parent = parent.transform;
            t.localPosition = prefab.transform.localPosition;
            t.localRotation = prefab.transform.localRotation;
            t.localScale = prefab.transform.localScale;
            go.layer = prefab.layer;
        }
        return go;
    }

	/// <summary>
	/// On quit, destroys this manager's GameObject and then logs. The log call only exists in
	/// builds that define one of D.log's symbols.
	/// </summary>
	void OnApplicationQuit()
	{
		Destroy(this.gameObject);
		D.log("App Quit");
	}
	
	#region BlockCamerasInput
	/// <summary>
	/// How the three Block methods set the cameras: TopDown(true) keeps the UI camera and disables
	/// the top-down one, UILayer(true) does the reverse, and ALL(true) disables both. Any call with
	/// false enables both cameras. Releasing one block therefore also releases any other block that
	/// was in effect.
	/// </summary>
	public void BlockInputTopDown(bool blockInput)
	{
		if (blockInput)
		{
			// uiCam and topDownCam are read from MainScriptReference.instance on every call, so
			// that object must exist before any popup or block method runs.
			MainScriptReference.instance.uiCam.enabled = true;
			MainScriptReference.instance.topDownCam.enabled = false;
		}
		else
		{
			MainScriptReference.instance.uiCam.enabled = true;
			MainScriptReference.instance.topDownCam.enabled = true;
		}
	}
	
	/// <summary>
	/// While blocked, turns the UI camera off and leaves the top-down camera on: the mirror of
	/// BlockInputTopDown.
	/// </summary>
	public void BlockInputUILayer(bool blockInput)
	{
		if (blockInput)
		{
			MainScriptReference.instance.uiCam.enabled = false;
			MainScriptReference.instance.topDownCam.enabled = true;
		}
		else
		{
			MainScriptReference.instance.uiCam.enabled = true;
			MainScriptReference.instance.topDownCam.enabled = true;
		}
	}
	
	/// <summary>
	/// While blocked, disables both cameras. Unblocking enables both, the same as the false branch
	/// of the other two methods.
	/// </summary>
	public void BlockInputALL(bool blockInput)
	{
		if (blockInput)
		{
			MainScriptReference.instance.uiCam.enabled = false;
			MainScriptReference.instance.topDownCam.enabled = false;
		}
		else
		{
			MainScriptReference.instance.uiCam.enabled = true;
			MainScriptReference.instance.topDownCam.enabled = true;
		}
	}
	
	#endregion BlockCamerasInput


	/// <summary>
	/// Two-state result of the most recent CheckInternetConnection run.
	/// </summary>
	public enum InternetAvailability
	{

		Available,
		NotAvailable
		
	}

	/// <summary>
	/// A static enum field defaults to its first member, Available. The flag therefore reads as
	/// connected until CheckInternetConnection first runs.
	/// </summary>
	private static InternetAvailability _internetAvailability;

	/// <summary>
	/// Static, so it is shared and can be read without an instance, which the static
	/// CheckInternetConnection depends on.
	/// </summary>
	public static InternetAvailability internetAvailability {
		get {
			return _internetAvailability;}
		set {
			_internetAvailability = value;}
	}



	/// <summary>
	/// Makes a synchronous request that blocks the calling thread until a response arrives. A
	/// status from 200 to 298 reads up to 80 characters. Any other status the request returns
	/// leaves the result empty. Any exception returns an empty string, including the WebException
	/// thrown for error statuses.
	/// </summary>
	static string GetHtmlFromUri(string resource)
	{
		string html = string.Empty;
		HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
		try
		{
			// The using block disposes of the response and closes its connection, whether or not
			// the body is read.
			using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
			{
				// The upper bound is strict, so 299 is excluded and success means 200 through 298.
				bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
				if (isSuccess)
				{
					// The reader wraps the response stream and is disposed of before the response,
					// as the nesting of the using blocks requires.
					using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
					{
						//We are limiting the array to 80 so we don't have
						//to parse the entire html document feel free to 
						//adjust (probably stay under 300)
						char[] buffer = new char[80];
						reader.Read(buffer, 0, buffer.Length);
						// All 80 slots are appended no matter how many characters Read returned. A
						// shorter read leaves trailing '\0' characters, so a 204 with no body
						// gives 80 null characters rather than an empty string.
						foreach(char ch in buffer)
						{
							html +=ch;
						}
					}
				}
			}
		}
		catch
		{
			// Every failure collapses to the empty string the caller checks for, from a failed
			// name lookup to an error status.
			return "";
		}
		return html;
	}

	/// <summary>
	/// Sets internetAvailability by probing a fixed public page. An empty result, or a page whose
	/// first 80 characters lack the expected marker text, counts as NotAvailable. Only a match
	/// counts as Available.
	/// </summary>
	public static void CheckInternetConnection()
	{



		// Blocks until the probe returns, so calling this on the main thread stalls frames for as
		// long as the request takes.
		string htmlText = GetHtmlFromUri("http://google.com");

		// An empty string means an exception or a status outside 200 to 298.
		if(htmlText == "")
		{
			internetAvailability =	InternetAvailability.NotAvailable;

		}
		else if(!htmlText.Contains("schema.org/WebPage"))
		{
			// Redirecting since the beginning of googles html contains that 
			//phrase and it was not found
			internetAvailability =	InternetAvailability.NotAvailable;
			
		}
		else
		{
			
			internetAvailability = InternetAvailability.Available;
			// success, you are connected to google!
		}



	}


}
