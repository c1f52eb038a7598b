using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarController : MonoBehaviour, Car, TrafficLigtSwitchEventHandler
{
    public const float STOP_DURATION = 7f; // длительность ожидания на стоп-линии, секунд

    [SerializeField]
    protected float changeSpeed; // изменение скорости (+/-), если не 0

    [SerializeField]
    protected bool debug; // отладка

    public Renderer lightStop; // задний габаритный фонарь
    public Renderer lightTurnLeftFront; // левый передний габаритный фонарь левого поворота
    public Renderer lightTurnLeftBack; // левый задний габаритный фонарь левого поворота
    public Renderer lightTurnRightFront; // правый передний габаритный фонарь правого поворота
    public Renderer lightTurnRightBack; // правый задний габаритный фонарь правого поворота

    public Material materialLightsOff; // материал, имитирующий выключенный задний габаритный фонарь
    public Material materialLightsOn; // материал, имитирующий включенный задний габаритный фонарь

    protected const int CHANGE_LINE_INITIAL_ALPHA = 20; // начальный угол траектории смены полосы

    public float currentEngineForceLimit = DEFAULT_MAX_ENGINE_FORCE; // лимитная тяга
    [SerializeField]
    protected float currentEngineForce; // суммарная тяга всех колёс

    protected const float DEFAULT_MAX_ENGINE_FORCE = 5; // макс. тяга

    public float maxEngineForce = DEFAULT_MAX_ENGINE_FORCE; // макс. тяга

    protected GameController gameController; // управляющий комп.
    protected const float FRICTION = 0.7f; // коэффициент трения
    protected const float TURN_DIST_DEVIATION = 0.5f; // допустимое отклонение от расстояния начала поворота

    public Motion motion = Motion.ACCELERATING; // режим движения

    [SerializeField]
    protected float speed; // cкорость

    protected float prevTurnDist = -1; // расстояние от машины до точки поворота в прошлый вызов Update

    protected Movement movement; // движение

    protected bool mustTurn; // должна повернуть
    protected TurnParameters turnParameters; // параметры поворота
    protected bool turnParamsCalculated; // рассчитаны параметры поворота

    protected float mg; // масса*ускорение свободного падения

    protected float carLength; // длина машины

    protected int changeLinePhase = 1; // фаза смены полосы

    protected float stopTimer; // таймер задержки на стоп-линии

    protected float turnDirection = -1; // сторона поворота (-1 - влево, 1 - вправо)
    protected float roadWidth = 3.5f; // ширина полосы

    #region Проверка-препятствий

    protected CarList adjacentLaneCarList; // список машин на соседней полосе
    protected CrossroadController crossroadController; // контроллер перекрёстка

    protected Car frontCar; // машина, движущаяся впереди
    protected Car hitCar; // машина, с которой столкнулся
    protected Car rearCar; // машина, движущаяся позади

    protected RoadDirection roadDirection;
    protected RoadSituation roadSituation; // ситуация впереди по ходу движения на дороге

    #endregion


    #region Сворачивание-при-невидимости

    protected const float MAX_INVISIBILITY_PERIOD = 10f; // периода невидимости, по достижении которого машина удаляется
    protected const float PLAYER_VISIBILITY_CHECK_PERIOD = 1f; // период проверки видимости машины игроком, сек

    protected bool haveSeenPlayer; // видела ли машина игрока, хотя бы раз
    protected float invisibilityPeriod; // период времени, в течение которого машина не видна

    #endregion

    #region Индикаторы-поворота

    protected const float TURN_LAMP_BLINK_PERIOD = 0.5f; // период мигания габаритных огней, сек

    protected Renderer backLight; // задний габаритный фонарь
    protected Renderer frontLight; // передний габаритный фонарь

    protected bool isBlinkerOn; // светится ли габаритный фонарь
    protected bool isBlinking; // мигает ли габаритный фонарь

    protected float timeSinceLastBlink; // секунд тому назад фонарь сменил свой статус

    #endregion

    #region Процесс-поворота

    protected float alpha = 90; // угол поворота, градусы
    protected float alpha1; // алгоритм поворота, начальное направление, градусы
    protected float alpha2; // алгоритм поворота, конечное направление, градусы
    protected float beta; // разность углов
    protected float deltaBeta;

    protected float katet; // длина катета

    protected float radius; // радиус траектории

    protected int stepCnt; // кол-во шагов для поворота
    protected float pathLen; // длина траектории до конца поворота

    protected float totalPathLen; // полная длина траектории поворота

    protected float targetAngle; // конечный угол поворота
    protected float targetX; // конечная координата X
    protected float targetY; // конечная координата Y
    protected float targetDist; // дистанция до целевой точки

    #endregion

    #region Смена-полосы

    protected ChangeLineParameters changeLineParameters; // параметры смены полосы
    protected bool changeLineParamsCalculated; // рассчитаны ли параметры смены полосы

    protected float distance;
    protected float finalDirection; // конечный угол
    protected bool pathLenRecalculated;
    protected int turnSensorCnt;

    #endregion



    /// <summary>
    /// Номер светофора
    /// </summary>
    public int trafficLightNumber
    {
        get;
        set;
    }



    /// <summary>
    /// Место остановки на светофоре
    /// </summary>
    public Vector3 trafficLightStopPoint
    {
        get;
        set;
    }



    private void Start()
    {
        changeLineParameters = new ChangeLineParameters(false, false, 0,
            Direction.LEFT, 0);
        crossroadController = null;
        turnParameters = new TurnParameters(Direction.FORWARD, false, false,
            false, false, 0, 0, 0, 0);

        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

        Collider carCollider = GetComponent<Collider>();
        carLength = Mathf.Max(carCollider.bounds.size.x,
                        Mathf.Max(carCollider.bounds.size.y, carCollider.bounds.size.z));

        backLight = lightTurnLeftBack;
        frontLight = lightTurnLeftFront;

        StartCoroutine(_HideCar());
    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("TurnSensor")) // если сработал датчик поворота...
        {
            // An uninterruptable turn already in progress ignores new turn sensors, and any other
            // state takes them.
            if (movement != Movement.TURN || !turnParameters.isUninterruptable)
            {
                TurnSensorController tsc = other.GetComponent<TurnSensorController>();
                TurnParameters turnParams = ChooseTurnParameters(tsc);

                if (turnParams != null)
                {
                    mustTurn = true;
                    prevTurnDist = -1;
                    turnParameters = turnParams;
                    StartTurnLampBlinking();
                }
            }

            // Any pending lane change is cancelled each time a turn sensor is passed, even when no
            // turn was chosen.
            changeLineParameters = new ChangeLineParameters(false, false, 0,
                Direction.LEFT, 0); // cброс смены полосы
        }
        else if (other.CompareTag("ChangeLineSensor")) // если сработал датчик смены полосы...
        {
            ChangeLineSensorController clsc = other.GetComponent<ChangeLineSensorController>();

            changeLineParameters = new ChangeLineParameters(true,
                clsc.isObligatory, clsc.angle, clsc.direction, clsc.roadWidth);

            // A lane-change sensor cancels any queued turn. Only an obligatory change switches
            // movement at once. An optional one stays possible and is used when overtaking.
            mustTurn = false; // сбросить заданный поворот
            turnParameters = new TurnParameters(Direction.FORWARD, false, false,
                false, false, 0, 0, 0, 0);

            if (changeLineParameters.isObligatory)
            {
                movement = Movement.CHANGE_LINE;
            }
        }
        else if (other.CompareTag("StopSignSensor")) // если сработал датчик стоп-знака...
        {
            // This guard stops a second sensor hit, or a red light, from restarting a stop already
            // in progress and resetting the braking rate.
            if (motion != Motion.STOPPING && roadSituation != RoadSituation.APPROACHING_STOP)
            {
                // The wait is set to the same length as a red light.
                stopTimer = STOP_DURATION; // стоим ровно столько времени, сколько длится стоп-сигнал на светофоре!

                StopSignSensorController ssc = other.GetComponent<StopSignSensorController>();

                trafficLightStopPoint = ssc.stopPoint;

                BeginStopping();
            }
        }
        else if (other.CompareTag("CrossroadController")) // пересекли стоп-линию
        {
            crossroadController = other.GetComponent<CrossroadController>();
        }
        else if (other.CompareTag("Player") || other.CompareTag("Car") ||
           other.CompareTag("Tram")) // столкновение с другим транспортом
        {
            Car car = other.GetComponent<Car>();

            // проверить, впереди нас или позади.
            float angleToCar = Vector3.Angle(transform.forward, new Vector3(car.GetPosition().x - transform.position.x,
            car.GetPosition().y - transform.position.y, car.GetPosition().z - transform.position.z));
            float angleFromCar = Vector3.Angle(car.GetForward(), new Vector3(transform.position.x - car.GetPosition().x,
            transform.position.y - car.GetPosition().y, transform.position.z - car.GetPosition().z));

            if (angleToCar < angleFromCar) // нас впереди
            {
                speed = 0;
                currentEngineForce = 0;
                currentEngineForceLimit = 0;
                motion = Motion.STANDING;

                hitCar = car;

                if (rearCar != null)
                {
                    // The car behind is told to stop short of this car's current position.
                    rearCar.OnFrontCarStop(transform.position, carLength);
                }
            }
        }
    }



    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("CrossroadController")) // покинули перекрёсток
        {
            crossroadController = null;
        }
    }



    private void Update()
    {
        // changeSpeed is a one-shot nudge, applied once and cleared. The car behind is told so
        // that the change spreads down the queue.
        if (changeSpeed > 0)
        {
            currentEngineForceLimit += changeSpeed;
            motion = Motion.ACCELERATING;
            changeSpeed = 0;

            if (rearCar != null)
            {
                rearCar.OnFrontCarAccelerate();
            }
        }
        else if (changeSpeed < 0)
        {
            currentEngineForceLimit += changeSpeed;
            motion = Motion.DECELERATING;
            changeSpeed = 0;

            if (rearCar != null)
            {
                rearCar.OnFrontCarDecelerate();
            }
        }

        if (!gameController.IsGamePaused())
        {
            AutoPilot();

            BlinkTurnLamps(); // габаритные огни поворота

            // если игрок далеко от сбитой машины (распылившейся), то прекратить остановку
            if (hitCar != null && Vector3.Distance(GetPosition(), hitCar.GetPosition()) > 40)
            {
                currentEngineForceLimit = hitCar.GetCurrentEngineForceLimit();
                motion = Motion.ACCELERATING;
                hitCar = null;

                if (rearCar != null)
                {
                    rearCar.OnFrontCarAccelerate();
                }
            }
        }
    }



    protected void AutoPilot()
    {
        if (mustTurn)
        {
            if (turnParameters.isImmediate) // немедленный старт поворота!
            {
                mustTurn = false;
                turnParamsCalculated = false;
                movement = Movement.TURN;
            }
            else if (prevTurnDist != -1)
            {
                float cardDist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z),
                    new Vector2(turnParameters.x, turnParameters.y));
                // A growing distance means the turn point was passed before the start window was
                // hit, so the turn is dropped, and its lamps switched off, instead of being made late.
                if (cardDist > prevTurnDist) // расстояние возрастает!
                {
                    mustTurn = false; // пропускаем поворот
                    StopTurnLampBlinking();
                }
                else if (cardDist > turnParameters.startTurnDist - TURN_DIST_DEVIATION &&
                   cardDist < turnParameters.startTurnDist + TURN_DIST_DEVIATION)
                {
                    mustTurn = false;
                    turnParamsCalculated = false;
                    movement = Movement.TURN;
                }
                else // рассояние пока ещё сокращается...
                {
                    prevTurnDist = cardDist;
                }
            }
            else
            {
                // The first frame after a sensor only records the distance, because a growing
                // distance can only be seen once there is a previous value.
                prevTurnDist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z),
                    new Vector2(turnParameters.x, turnParameters.y));
            }
        }

        switch (movement) // движение
        {
            case Movement.STRAIGHT: // прямо
                {
                    Move();
                    break;
                }
            case Movement.TURN: // поворот
                {
                    Turn();
                    break;
                }
            case Movement.CHANGE_LINE: // смена полосы
                {
                    ChangeLine();
                    break;
                }
        }
    }



    protected void BlinkTurnLamps()
    {
        if (isBlinking) // если габаритные фонари мигают...
        {
            timeSinceLastBlink += Time.deltaTime;

            if (timeSinceLastBlink >= TURN_LAMP_BLINK_PERIOD)
            {
                timeSinceLastBlink = 0;

                if (isBlinkerOn)
                {
                    backLight.material = materialLightsOff;
                    frontLight.material = materialLightsOff;
                }
                else
                {
                    backLight.material = materialLightsOn;
                    frontLight.material = materialLightsOn;
                }

                isBlinkerOn = !isBlinkerOn;
            }
        }
    }



    /// <summary>
    /// Начать остановку
    /// </summary>
    public void BeginStopping()
    {
        SwitchStopLights(true);
        CalcStoppingParams();
        motion = Motion.STOPPING;

        if (rearCar != null)
        {
            rearCar.OnFrontCarStop(trafficLightStopPoint, carLength);
        }
    }



    /// <summary>
    /// Вычислить параметры остановки
    /// </summary>
    protected void CalcStoppingParams()
    {
        // The distance is measured from the car's centre, so half its length is taken off to stop
        // the front bumper on the point rather than the centre.
        float distToTrafficLight = Vector3.Distance(transform.position, trafficLightStopPoint) - carLength / 2;
        // Constant deceleration that brings speed to zero over distToTrafficLight, from v² =
        // 2·a·d: speed 10 over 25 units gives mg = 100 / 50 = 2 per second. When the car is
        // already at or past the stop point, mg is infinite and the car stops at once.
        mg = distToTrafficLight > 0 ? speed * speed / (2 * distToTrafficLight) : Mathf.Infinity;
    }



    protected Direction CalcTurnDir() // рассчитать направление поворота
    {
        float startAngle = 0; // начальное направление машины
        float targetAngle = 0; // требуемое направление машины
        float diffAngle = 0; // разница углов

        startAngle = transform.rotation.eulerAngles.y;
        startAngle = Mathf.Round(startAngle);

        targetAngle = turnParameters.angle;
        diffAngle = Utils.CalcAngleDiff(startAngle, targetAngle);

        return diffAngle < 0 ? Direction.LEFT : Direction.RIGHT;
    }



    protected void CalcTurnParams() // расчитать параметры поворота
    {
        targetAngle = turnParameters.angle;
        targetX = turnParameters.x;
        targetY = turnParameters.y;
        targetDist = Vector2.Distance(new Vector2(targetX, targetY), new Vector2(transform.position.x, transform.position.z));

        alpha1 = transform.rotation.eulerAngles.y;
        alpha1 = Mathf.Round(alpha1);
        alpha2 = turnParameters.angle;
        beta = Utils.CalcAngleDiff(alpha1, alpha2);
        // With no change of heading there is no arc, and radius and pathLen keep their old values.
        if (beta == 0) { return; }

        float x1 = transform.position.x;
        float y1 = transform.position.z;
        float x2 = turnParameters.x;
        float y2 = turnParameters.y;
        float x = turnParameters.x;
        float y = turnParameters.y;

        // The headings are compass angles (0 along +Z), so the slope in the X–Z plane is tan(90° −
        // angle). Exact 0/180/360 headings run along Z and 90/270/−90 along X, and each has its
        // own case because its slope is infinite or zero.
        float k1 = Mathf.Tan((90f - alpha1) * Mathf.Deg2Rad);
        float k2 = Mathf.Tan((90f - alpha2) * Mathf.Deg2Rad);
        float b1 = y1 - k1 * x1;
        float b2 = y2 - k2 * x2;

        // The special cases rely on alpha1 being rounded to whole degrees, which makes these exact
        // comparisons hold.
        if (alpha1 == 0 || alpha1 == 180 || alpha1 == 360)
        {
            if (alpha2 == 270 || alpha2 == 90 || alpha2 == -90)
            {
                x = x1;
                y = y2;
            }
            else
            {
                x = x1;
                y = k2 * x + b2;
            }
        }
        else if (alpha1 == 270 || alpha1 == 90 || alpha1 == -90)
        {
            if (alpha2 == 0 || alpha2 == 180 || alpha2 == 360)
            {
                x = x2;
                y = y1;
            }
            else
            {
                y = y1;
                x = (y - b2) / k2;
            }
        }
        else if (alpha2 == 0 || alpha2 == 180 || alpha2 == 360)
        {
            x = x2;
            y = k1 * x + b1;
        }
        else if (alpha2 == 270 || alpha2 == 90 || alpha2 == -90)
        {
            y = y2;
            x = (y - b1) / k1;
        }
        else
        {
            x = (b2 - b1) / (k1 - k2);
            y = k1 * x + b1;
        }

        // The corner where the entry and exit lines meet gives the tangent length. For an arc of
        // angle β, r = tangent / tan(β/2): tangent 10 with β = 90° gives r = 10 and an arc length
        // of π·10·90/180 ≈ 15.7.
        katet = Vector2.Distance(new Vector2(x1, y1), new Vector2(x, y));
        radius = katet / Mathf.Tan(Mathf.Abs(beta) * Mathf.Deg2Rad / 2);
        pathLen = Mathf.PI * radius * Mathf.Abs(beta) / 180;
        totalPathLen = pathLen;
    }



    protected void ChangeLine() // сменить полосу
    {
        if (!changeLineParamsCalculated) // рассчитать параметры смены полосы
        {
            changeLineParamsCalculated = true;
            changeLinePhase = 1;
            turnDirection = changeLineParameters.direction == Direction.LEFT ?
                -1 : 1;
            finalDirection = changeLineParameters.angle;
            roadWidth = changeLineParameters.roadWidth;
            alpha = CHANGE_LINE_INITIAL_ALPHA;
            // Each of the two equal opposite arcs of angle α shifts the car r·tan(α/2)·sin α
            // sideways, so r = w / (tan(α/2)·sin α) shifts it w per arc and 2·w in all (the
            // sensor's default 1.8 is half a lane). With w = 1.8 and α = 20°, r ≈ 30, and each arc
            // is about 10.4 long.
            radius = roadWidth / (Mathf.Tan(alpha * Mathf.Deg2Rad / 2) *
                                   Mathf.Sin(alpha * Mathf.Deg2Rad));
            stepCnt = 2;
            pathLen = Mathf.PI * radius * alpha / 180;
        }

        if (changeLinePhase == 1) // первая фаза
        {
            if (pathLen > 0) // смена полосы!
            {
                // This repeats the speed update in Move, so the distance for this frame is known
                // before Move runs and the rotation can be spread to match it.
                distance = (currentEngineForce * Time.deltaTime + Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed) * Time.deltaTime;
                if (distance != 0)
                {
                    stepCnt = Mathf.RoundToInt(pathLen / distance);
                }
                else
                {
                    stepCnt = 0;
                }
                if (stepCnt != 0)
                {
                    deltaBeta = alpha / stepCnt;
                }
                else
                {
                    deltaBeta = 0;
                }

                // Phase one turns toward the new lane and phase two turns back by the same angle,
                // leaving the heading parallel to the road.
                transform.Rotate(new Vector3(0, deltaBeta * turnDirection, 0));

                alpha -= deltaBeta;
                pathLen -= Move();
            }
            else // переход на вторую фазу
            {
                alpha = CHANGE_LINE_INITIAL_ALPHA;
                stepCnt = 2;
                changeLinePhase = 2;
                pathLenRecalculated = false;
            }
        }
        else // вторая фаза
        {
            if (!pathLenRecalculated)
            {
                pathLenRecalculated = true;
                // radius is left unchanged from phase one, so this arc has the same length.
                pathLen = Mathf.PI * radius * alpha / 180;
            }
            if (pathLen > 0) // смена полосы!
            {
                distance = (currentEngineForce * Time.deltaTime + Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed) * Time.deltaTime;
                if (distance != 0)
                {
                    stepCnt = Mathf.RoundToInt(pathLen / distance);
                }
                else
                {
                    stepCnt = 0;
                }
                if (stepCnt != 0)
                {
                    deltaBeta = alpha / stepCnt;
                }
                else
                {
                    deltaBeta = 0;
                }

                transform.Rotate(new Vector3(0, -deltaBeta * turnDirection, 0));

                alpha -= deltaBeta;
                pathLen -= Move();
            }
            else // закончили смену полосы
            {
                changeLineParamsCalculated = false;
                // The direction is flipped so that the next optional change, such as a return
                // after overtaking, goes to the other side.
                changeLineParameters.direction = changeLineParameters.direction == Direction.LEFT ?
                    Direction.RIGHT : Direction.LEFT;

                movement = Movement.STRAIGHT;
            }
        }
    }



    /// <summary>
    /// Выбрать параметры поворота
    /// </summary>
    /// <param name="tsc">Контроллер датчика поворота</param>
    /// <returns>Параметры поворота</returns>
    protected TurnParameters ChooseTurnParameters(TurnSensorController tsc)
    {
        // This counter is only incremented here.
        ++turnSensorCnt;

        // если нажаты кнопки поворота и нам разрешён этот поворот...
        if (InputController.MustTurnLeft() && tsc.leftTurnPossible)
        {
            return new TurnParameters(Direction.LEFT, tsc.leftTurnPossible,
            tsc.leftTurnAllowed,
            tsc.leftTurnImmediateStart,
            tsc.leftTurnUninterruptable,
            tsc.leftTurnAngle, tsc.leftTurnX,
            tsc.leftTurnY, tsc.startLeftTurnDist);
        }

        if (InputController.MustTurnRight() && tsc.rightTurnPossible)
        {
            return new TurnParameters(Direction.RIGHT, tsc.rightTurnPossible,
            tsc.rightTurnAllowed,
            tsc.rightTurnImmediateStart,
            tsc.rightTurnUninterruptable,
            tsc.rightTurnAngle, tsc.rightTurnX,
            tsc.rightTurnY, tsc.startRightTurnDist);
        }

        // если поворот обязательный...
        TurnParameters[] turnParams = new TurnParameters[4]; // возможные варианты поворотов
        int turnIdx = 0; // индекс варианта поворота

        if (tsc.obligatoryTurnPossible)
        {
            // An obligatory turn always goes first and is marked as allowed.
            turnParams[0] = new TurnParameters(Direction.LEFT, tsc.obligatoryTurnPossible, true,
            tsc.obligatoryTurnImmediateStart,
            tsc.obligatoryTurnUninterruptable,
            tsc.obligatoryTurnAngle, tsc.obligatoryTurnX,
            tsc.obligatoryTurnY, tsc.startObligatoryTurnDist);
            ++turnIdx;
        }
        else if (tsc.ignoringPossible) // если ни наверх, ни направо, ни налево не разрешается, но можно игнорировать знак
        {
            // A null entry stands for going straight, so ignoring the sign competes with the
            // allowed turns at equal odds.
            turnParams[0] = null;
            ++turnIdx;
        }

        // если нет нажатых кнопок поворота...
        if (tsc.leftTurnPossible && tsc.leftTurnAllowed)
        {
            turnParams[turnIdx] = new TurnParameters(Direction.LEFT, tsc.leftTurnPossible,
            tsc.leftTurnAllowed,
            tsc.leftTurnImmediateStart,
            tsc.leftTurnUninterruptable,
            tsc.leftTurnAngle, tsc.leftTurnX,
            tsc.leftTurnY, tsc.startLeftTurnDist);
            ++turnIdx;
        }

        if (tsc.rightTurnPossible && tsc.rightTurnAllowed)
        {
            turnParams[turnIdx] = new TurnParameters(Direction.RIGHT, tsc.rightTurnPossible,
            tsc.rightTurnAllowed,
            tsc.rightTurnImmediateStart,
            tsc.rightTurnUninterruptable,
            tsc.rightTurnAngle, tsc.rightTurnX,
            tsc.rightTurnY, tsc.startRightTurnDist);
            ++turnIdx;
        }

        // Random.Range with int arguments excludes the upper bound. When turnIdx is 0, the result
        // is 0 and the null entry comes back, meaning no turn.
        int turnDecision = Random.Range(0, turnIdx);

        return turnParams[turnDecision];
    }



    /// <summary>
    /// Можно ли совершить обгон
    /// </summary>
    /// <returns>TRUE - можно, FALSE - нет</returns>
    protected bool IsOvertakePossible()
    {
        if (debug)
        {
            Debug.Log(name + ":CarController.IsOvertakePossible(): Car=" + name + " changeLineParameters.isPossible=" + changeLineParameters.isPossible);
        }

        if (!changeLineParameters.isPossible) // если смена полосы отсутствует...
        {
            return false; // запрещён обгон
        }

        Car nearestCar = adjacentLaneCarList.GetNearestFrontCar(GetPosition());
        if (nearestCar != null)
        {
            if (debug)
            {
                Debug.Log("CarController.IsOvertakePossible(): nearestFrontCar=" + nearestCar.GetName());
            }
            if (Vector3.Distance(nearestCar.GetPosition(), GetPosition()) <
                   Config.CAR_BEGIN_SLOWDOWN_DIST)
            {
                return false; // запрещён обгон
            }
        }
        else if (debug)
        {
            Debug.Log("CarController.IsOvertakePossible(): nearestFrontCar= null");
        }

        nearestCar = adjacentLaneCarList.GetNearestRearCar(GetPosition());
        if (nearestCar != null)
        {
            if (debug)
            {
                Debug.Log("CarController.IsOvertakePossible(): nearestRearCar=" + nearestCar.GetName());
                Debug.Log("CarController.IsOvertakePossible(): Vector2.Distance (nearestCar.GetPosition (), GetPosition ())=" + Vector3.Distance(nearestCar.GetPosition(), GetPosition()) + " Config.CAR_BEGIN_SLOWDOWN_DIST " + Config.CAR_BEGIN_SLOWDOWN_DIST);
            }
            if (Vector3.Distance(nearestCar.GetPosition(), GetPosition()) <
                   Config.CAR_BEGIN_SLOWDOWN_DIST)
            {
                return false; // запрещён обгон
            }
        }
        else if (debug)
        {
            Debug.Log("CarController.IsOvertakePossible(): nearestRearCar= null");
        }

        return true;
    }



    /// <summary>
    /// Совершить движение вперёд
    /// </summary>
    /// <returns>Путь, пройденный за кадр</returns>
    protected float Move()
    {
        // maxEngineForce can be lowered from outside, and any limit above it is clamped down,
        // which also counts as deceleration and lights the brake lamps.
        if (maxEngineForce < currentEngineForceLimit)
        {
            currentEngineForceLimit = maxEngineForce;
            motion = Motion.DECELERATING;
            SwitchStopLights(true);
        }

        switch (roadSituation)
        {
            case RoadSituation.APPROACHING_FRONT_CAR:
                {
                    float distToCardInFront = Vector3.Distance(transform.position, frontCar.GetPosition());
                    // The reaction waits until the gap closes to the slowdown distance.
                    // roadSituation is reset first so the check runs only once per approach.
                    if (distToCardInFront <= Config.CAR_BEGIN_SLOWDOWN_DIST)
                    {
                        roadSituation = RoadSituation.IDLE;
                        if (IsOvertakePossible())
                        {
                            movement = Movement.CHANGE_LINE;
                        }
                        else
                        {
                            // A zero force would leave DECELERATING with nothing to reduce, so it
                            // is set to 1 to give the deceleration a starting value.
                            currentEngineForce = currentEngineForce == 0f ? 1 : currentEngineForce;
                            currentEngineForceLimit = frontCar.GetCurrentEngineForceLimit();
                            motion = Motion.DECELERATING;

                            if (rearCar != null)
                            {
                                rearCar.OnFrontCarDecelerate();
                            }
                        }
                    }
                    break;
                }
            case RoadSituation.APPROACHING_STOP:
                {
                    float dist = Vector3.Distance(transform.position, trafficLightStopPoint) - carLength / 2;
                    // The stop is planned from 30 units out, so the braking rate computed in
                    // CalcStoppingParams stays moderate.
                    if (dist <= Config.CAR_BEGIN_STOP_DIST)
                    {
                        roadSituation = RoadSituation.IDLE;
                        BeginStopping();

                        if (rearCar != null)
                        {
                            rearCar.OnFrontCarStop(trafficLightStopPoint, carLength);
                        }
                    }
                    break;
                }
        }

        switch (motion)
        {
            case Motion.ACCELERATING: // ускорение
                {
                    if (Mathf.Abs(currentEngineForce) < currentEngineForceLimit)
                    {
                        // Force rises by 2 per second (5·2/5), so from standstill it reaches the
                        // default limit of 5 in about 2.5 seconds.
                        currentEngineForce += ((DEFAULT_MAX_ENGINE_FORCE * 2) / 5) * Time.deltaTime;
                    }
                    else
                    {
                        motion = Motion.MOVING;
                        currentEngineForce = currentEngineForceLimit;
                    }

                    // Friction model: each frame keeps (1 − 0.7·dt) of the old speed, floored at
                    // 0, and adds force·dt. At 60 fps about 1.2% is lost per frame, and a steady
                    // force F settles near F / 0.7 units per second.
                    speed = currentEngineForce * Time.deltaTime + Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed;

                    break;
                }

            case Motion.DECELERATING: // замедление
                {
                    // Force falls by 3.5 per second (5·7/10), faster than it rises while
                    // accelerating, and it may go negative until speed drops below zero.
                    currentEngineForce -= ((DEFAULT_MAX_ENGINE_FORCE * 7) / 10) * Time.deltaTime;

                    speed = currentEngineForce * Time.deltaTime + Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed;

                    if (debug)
                    {
                        Debug.Log(name + " : speed=" + speed);
                    }

                    // A negative speed means the car has come to a halt. Everything is zeroed so
                    // that the next acceleration starts from rest, and the crossroad is told the
                    // car is standing.
                    if (speed < 0)
                    {
                        speed = 0;
                        currentEngineForce = 0;
                        currentEngineForceLimit = 0;
                        motion = Motion.STANDING;

                        if (crossroadController != null)
                        {
                            crossroadController.OnCarStop(this);
                        }
                    }
                    else if (currentEngineForce < currentEngineForceLimit)
                    {
                        currentEngineForce = currentEngineForceLimit;

                        // A negative limit can only mean a full stop, so the car stands instead of
                        // holding a negative force.
                        if (currentEngineForce < 0)
                        {
                            speed = 0;
                            currentEngineForce = 0;
                            currentEngineForceLimit = 0;
                            motion = Motion.STANDING;

                            if (crossroadController != null)
                            {
                                crossroadController.OnCarStop(this);
                            }
                        }
                        else
                        {
                            motion = Motion.MOVING;
                        }
                    }

                    break;
                }

            case Motion.MOVING: // движение
                {
                    speed = currentEngineForce * Time.deltaTime + Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed;

                    break;
                }

            case Motion.STOPPING: // остановка
                {
                    // mg was fixed by CalcStoppingParams when the stop began, so the car loses
                    // speed at a constant rate and reaches zero near the stop point whatever its
                    // speed was.
                    speed -= mg * Time.deltaTime;

                    // A car told to stop while standing stands at once.
                    if (speed <= 0)
                    {
                        speed = 0;
                        currentEngineForce = 0;
                        currentEngineForceLimit = 0;
                        motion = Motion.STANDING;

                        if (crossroadController != null)
                        {
                            crossroadController.OnCarStop(this);
                        }
                    }

                    break;
                }
        }

        // The speed limit checked here reuses the invisibility period constant, 10.
        if (speed > MAX_INVISIBILITY_PERIOD)
        {
            Debug.Log(name + " IS SPEEDING!");
        }

        Vector3 initialPos = transform.position;

        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        // The distance actually travelled is returned so that turn and lane-change code can
        // subtract it from the path that remains.
        float pathLength = Vector3.Distance(initialPos, transform.position);

        return pathLength;
    }



    /// <summary>
    /// Начать мигание габаритных огней, имитирующих поворотник
    /// </summary>
    protected void StartTurnLampBlinking()
    {
        // The old lamps are switched off before the side is chosen again, so both sides are never
        // lit at once.
        StopTurnLampBlinking();

        Direction turnDirection = CalcTurnDir();

        if (turnDirection == Direction.LEFT)
        {
            backLight = lightTurnLeftBack;
            frontLight = lightTurnLeftFront;
        }
        else
        {
            backLight = lightTurnRightBack;
            frontLight = lightTurnRightFront;
        }

        backLight.material = materialLightsOn;
        frontLight.material = materialLightsOn;
        isBlinking = true;
    }



    /// <summary>
    /// Завершить мигание габаритных огней, имитирующих поворотник
    /// </summary>
    protected void StopTurnLampBlinking()
    {
        backLight.material = materialLightsOff;
        frontLight.material = materialLightsOff;
        isBlinking = false;
        timeSinceLastBlink = 0;
    }



    /// <summary>
    /// Включить/выключить стоп-сигнал
    /// </summary>
    /// <param name="switchOn">ИСТИНА - включить, ЛОЖЬ - выключить</param>
    protected void SwitchStopLights(bool switchOn)
    {
        if (switchOn)
        {
            lightStop.material = materialLightsOn;
        }
        else
        {
            lightStop.material = materialLightsOff;
        }
    }



    /// <summary>
    /// Повернуть
    /// </summary>
    protected void Turn()
    {
        if (!turnParamsCalculated)
        {
            turnParamsCalculated = true;
            CalcTurnParams();
            StartTurnLampBlinking();
        }

        if (speed != 0 && currentEngineForce != 0)
        {
            // The rotation is spread so the heading changes evenly over the steps left on the arc,
            // found from the remaining length divided by the distance per frame.
            stepCnt = Mathf.RoundToInt(pathLen / (speed * Time.deltaTime));
            if (stepCnt != 0)
            {
                deltaBeta = beta / stepCnt;
            }
            else
            {
                deltaBeta = 0;
            }
        }
        else
        {
            stepCnt = 0;
            deltaBeta = 0;
        }
        transform.Rotate(new Vector3(0, deltaBeta, 0));

        pathLen = pathLen - Move();

        // Per-frame steps leave a small error, so on finishing the car is snapped onto the target
        // line and heading.
        if (pathLen < 0)
        {
            float x = 0;
            float y = 0;
            if (targetAngle == 90 || targetAngle == -90 || targetAngle == 270)
            {
                y = targetY;
                x = transform.position.x;
            }
            else
            {
                // For a compass heading tan(targetAngle) is the target line's dx/dz, so the car
                // keeps its z and x is put on the line.
                float k1 = Mathf.Tan(targetAngle * Mathf.Deg2Rad);
                float b1 = targetX - k1 * targetY;
                y = transform.position.z;
                x = k1 * y + b1;
            }
            transform.position = new Vector3(x, transform.position.y, y);
            transform.rotation = Quaternion.Euler(new Vector3(0, targetAngle, 0));
            turnParamsCalculated = false;
            movement = Movement.STRAIGHT;
            StopTurnLampBlinking();
        }

        // beta counts the rotation still left, so that later frames divide only the remainder.
        beta = beta - deltaBeta;
    }



    /// <summary>
    /// Обработчик события - смена цвета на светофоре
    /// </summary>
    /// <param name="newColor">Новый цвет</param>
    /// <param name="prevColor">Предыдущий цвет</param>
    public void OnTrafficLightSwitch(TLColor newColor,
       TLColor prevColor)
    {
        if (newColor == TLColor.RED)
        {
            // A car already stopping, or set to stop at a point, keeps that plan when the light
            // turns red.
            if (motion != Motion.STOPPING && roadSituation != RoadSituation.APPROACHING_STOP)
            {
                BeginStopping();
            }
        }
        else if (newColor == TLColor.GREEN)
        {
            if (motion == Motion.STANDING || motion == Motion.STOPPING)
            {
                StartMoving();
            }
        }
    }



    /// <summary>
    /// Свернуть машину, если она не на виду
    /// </summary>
    /// <returns>Корутина</returns>
    protected IEnumerator _HideCar()
    {
        for (; ; )
        {
            // Standing cars are never removed, and their invisibility count is neither reset nor
            // advanced.
            if (motion != Motion.STANDING) // если машина движется...
            {
                if (Utils.IsPlayerVisible(transform.position))
                {
                    haveSeenPlayer = true;
                    invisibilityPeriod = 0;
                }
                else
                {
                    // The count only starts after the car has been seen once, so cars created out
                    // of view are not removed straight away.
                    if (haveSeenPlayer)
                    {
                        // The counter goes up once per check, about once per second, so removal
                        // follows roughly 11 seconds out of view.
                        ++invisibilityPeriod;
                        if (invisibilityPeriod > MAX_INVISIBILITY_PERIOD)
                        {
                            Destroy(gameObject);
                            yield break;
                        }
                    }
                }
            }
            yield return new WaitForSeconds(PLAYER_VISIBILITY_CHECK_PERIOD);
        }
    }



    /// <summary>
    /// Получить лимитную тягу
    /// </summary>
    /// <returns>Лимитная тяга</returns>
    public float GetCurrentEngineForceLimit()
    {
        return currentEngineForceLimit;
    }



    /// <summary>
    /// Получить направление движения машины
    /// </summary>
    /// <returns>Вектор направления</returns>
    public Vector3 GetForward()
    {
        return transform.forward;
    }



    /// <summary>
    /// Получить длину машины
    /// </summary>
    /// <returns>Длина машины</returns>
    public float GetLength()
    {
        return carLength;
    }

    /// <summary>
    /// Получить режим движения
    /// </summary>
    /// <returns>Режим движения</returns>
    public Movement GetMovement()
    {
        return movement;
    }



    /// <summary>
    /// Получить имя объекта
    /// </summary>
    /// <returns>Имя объекта</returns>
    public new string GetName() // 'new' не удалять!
    {
        return name;
    }



    /// <summary>
    /// Получить позицию
    /// </summary>
    /// <returns>Позиция</returns>
    public Vector3 GetPosition()
    {
        return transform.position;
    }



    /// <summary>
    /// Получить направление поворота
    /// </summary>
    /// <returns>Напрвление поворота</returns>
    public Direction GetTurnDirection()
    {
        return turnParameters.direction;
    }



    /// <summary>
    /// Обработчик события - впереди идущая машина увеличила лимитную тягу
    /// </summary>
    public void OnFrontCarAccelerate()
    {
        if (debug)
        {
            Debug.Log(ToString() + "OnFrontCarAccelerate: frontCar.GetCurrentEngineForceLimit ()=" +
                frontCar.GetCurrentEngineForceLimit() + " currentEngineForceLimit=" + currentEngineForceLimit);
        }

        // The limit is raised only up to this car's own maximum. Only a real increase is passed to
        // the car behind, which ends the chain.
        if (frontCar.GetCurrentEngineForceLimit() > currentEngineForceLimit)
        {
            currentEngineForceLimit = Mathf.Min(maxEngineForce,
            frontCar.GetCurrentEngineForceLimit());
            motion = Motion.ACCELERATING;

            if (rearCar != null)
            {
                rearCar.OnFrontCarAccelerate();
            }

            if (debug)
            {
                Debug.Log("OnFrontCarAccelerate: currentEngineForceLimit = " +
                    currentEngineForceLimit + " motion = " + motion);
            }
        }
    }



    /// <summary>
    /// Обработчик события - впереди идущая машина уменьшила лимитную тягу
    /// </summary>
    public void OnFrontCarDecelerate()
    {
        if (frontCar.GetCurrentEngineForceLimit() < currentEngineForceLimit)
        {
            roadSituation = RoadSituation.APPROACHING_FRONT_CAR;

            if (rearCar != null)
            {
                rearCar.OnFrontCarDecelerate();
            }
        }
    }



    /// <summary>
    /// Обработчик события впереди движущемуся автомобилю, который остановился
    /// </summary>
    /// <param name="frontCarStopPoint">Место, в котором остановился впереди идущий автомобиль</param>
    /// <param name="frontCarLength">Длина впереди идущей машины</param>
    public void OnFrontCarStop(Vector3 frontCarStopPoint, float frontCarLength)
    {
        if (debug)
        {
            Debug.Log("OnFrontCarStop:" + ToString());
        }

        switch (roadDirection)
        {
            case RoadDirection.DOWN:
                {
                    // The new stop point is placed 40 units plus the front car's length behind
                    // that car, and each road direction decides which axis and sign mark behind.
                    trafficLightStopPoint = new Vector3(frontCarStopPoint.x,
                    frontCarStopPoint.y,
                    frontCarStopPoint.z + Config.CARS_MIN_DIST + frontCarLength);
                    break;
                }
            case RoadDirection.LEFT:
                {
                    trafficLightStopPoint = new Vector3(frontCarStopPoint.x + Config.CARS_MIN_DIST + frontCarLength,
                    frontCarStopPoint.y,
                    frontCarStopPoint.z);
                    break;
                }
            case RoadDirection.RIGTH:
                {
                    trafficLightStopPoint = new Vector3(frontCarStopPoint.x - Config.CARS_MIN_DIST - frontCarLength,
                    frontCarStopPoint.y,
                    frontCarStopPoint.z);
                    break;
                }
            case RoadDirection.UP:
                {
                    trafficLightStopPoint = new Vector3(frontCarStopPoint.x,
                    frontCarStopPoint.y,
                    frontCarStopPoint.z - Config.CARS_MIN_DIST - frontCarLength);
                    break;
                }
        }

        float dist = Vector3.Distance(transform.position, trafficLightStopPoint) -
        carLength / 2;
        // Within 30 units braking starts now. Farther out, Move starts it once the car reaches
        // that distance.
        if (dist <= Config.CAR_BEGIN_STOP_DIST)
        {
            BeginStopping();
        }
        else
        {
            roadSituation = RoadSituation.APPROACHING_STOP;
        }
    }



    /// <summary>
    /// Установить список машин по соседней полосе
    /// </summary>
    /// <param name="adjacentLaneCarList">Список машин</param>
    public void SetAdjacentLaneCarList(CarList adjacentLaneCarList)
    {
        this.adjacentLaneCarList = adjacentLaneCarList;
    }



    /// <summary>
    /// Задать машину, которая едет впереди
    /// </summary>
    /// <param name="car">Машина, которая едет впереди</param>
    public void SetFrontCar(Car car)
    {
        if (debug)
        {
            Debug.Log(name + ": SetFrontCar:" + car.GetName());
        }

        frontCar = car;

        // Slowing for the new front car happens only if there is one (the lane's list hands null
        // when the front car leaves) and it runs with a lower force limit than this car.
        if (car != null && car.GetCurrentEngineForceLimit() < currentEngineForceLimit)
        {
            roadSituation = RoadSituation.APPROACHING_FRONT_CAR;
        }
    }



    /// <summary>
    /// Задать машину, которая едет позади
    /// </summary>
    /// <param name="car">Машина, которая едет позади</param>
    public void SetRearCar(Car car)
    {
        if (debug)
        {
            Debug.Log(name + ": SetRearCar:" + car.GetName());
        }

        rearCar = car;
    }



    /// <summary>
    /// Устанавить направление дороги
    /// </summary>
    /// <param name="roadDirection">Направление дороги</param>
    public void SetRoadDirection(RoadDirection roadDirection)
    {
        this.roadDirection = roadDirection;
    }



    /// <summary>
    /// Начать движение
    /// </summary>
    public void StartMoving()
    {
        SwitchStopLights(false);

        // Both the limit and the maximum go back to the default, which undoes any earlier
        // lowering.
        currentEngineForceLimit = DEFAULT_MAX_ENGINE_FORCE;
        maxEngineForce = DEFAULT_MAX_ENGINE_FORCE;
        motion = Motion.ACCELERATING;
        movement = Movement.STRAIGHT;

        if (rearCar != null)
        {
            rearCar.OnFrontCarAccelerate();
        }
    }



    /// <summary>
    /// Остановиться в указанной точке
    /// </summary>
    /// <param name="stopPoint">Точка, в которую нужно встать</param>
    public void StopByPoint(Vector3 stopPoint)
    {
        trafficLightStopPoint = stopPoint;
        roadSituation = RoadSituation.APPROACHING_STOP;
    }
}
