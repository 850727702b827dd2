/*
 * Drives a card board frame by frame and switches the game screen between play and overlay menus.
 * Update first honours a pause (only the unpause and level-up timers run). Otherwise it works
 * through countdown-paced queues: number labels, the initial deal, refill cards, delayed
 * fireballs, slot clearing, eggs, zombies and armageddon kills, handling one item per interval
 * instead of all in one frame. It then passes control to CheckInputs while canPlay is set, or
 * settles death and revive while canEndGame is set. canMove comes back only when every queue and
 * effect flag is idle and every slotsState entry is true, and SwapCard and ClearDesk act only
 * while canMove holds. The other methods hide and restore the board around level-up, tutorial and
 * lock screens, apply level-up upgrades, and spawn effects and labels; EndGame folds the run's
 * totals into the shared values store and saves them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Networking;

public partial class CardManager : MonoBehaviour {
    /// <summary>
    /// The early return at the end of the paused branch freezes every queue below, and input too,
    /// until isPaused clears.
    /// </summary>
    void Update(){
        if (isPaused){
            // ShowUI sets needUnpause. Unpausing waits 0.3 s of unscaled time, so it still counts
            // down when Time.timeScale is zero, and the counter is re-armed to 0.3 for the next
            // use.
            if (needUnpause){
                if (unpuasecount <= 0) {
                    unpuasecount = 0.3f;
                    needUnpause = false;
                    isPaused = false;
                }
                else
                {
                    unpuasecount -= Time.unscaledDeltaTime;
                }
            }
            // ShowlvlupUI arms this with showlvlupcount = 1. When the count runs out, the level-up
            // menu is spawned once and HideUI hides the board; HideUI also sets isPaused again.
            if (needShowLvlup){                          // показать увеличение уровня
                if (showlvlupcount <=0){
                    needShowLvlup = false;
                    Instantiate(lvlupMenu);
                    HideUI();
                }
                else{
                    showlvlupcount -= Time.deltaTime;
                }
            }
            return;
        }
        // Labels queued by ShowLabels appear 0.5 s apart, taken from the end of labelsQ, so the
        // most recently queued label shows first. When the queue empties, the counter is zeroed so
        // the next label queued later appears on its first frame.
        if (needShowLabel && labelsQ.Count > 0){        //показ чисел для боеса и бабок
            if (showLabelCount <=0){
                showLabelCount = 0.5f;
                labelsQ[labelsQ.Count - 1].SetActive(true);
                labelsQ.RemoveAt(labelsQ.Count - 1);
                if (labelsQ.Count == 0) {
                    needShowLabel = false;
                    showLabelCount = 0;
                }
            }
            else{
                showLabelCount -= Time.deltaTime;
            }
        }
        //start setup
        if (needInitCards){                             // инициализация карт на поле
            // Deals the opening board one card every 0.01 s, row by row: initX is the row and
            // moves the card down by disty, and initY is the column and moves it right by distx.
            // For example, initX = 1 and initY = 2 give the position (startx + 2*distx, starty -
            // disty).
            if (initCountdown <= 0){
                initCountdown = 0.01f;
                // The hero's slot gets HERO_ID; every other slot takes its type from cardsSetup.
                if (playerx == initX && playery == initY){
                    NewCard(new Vector3(startx + initY * distx, starty - initX * disty, 0), initX, initY, HERO_ID, false);
                }
                else{
                    NewCard(new Vector3(startx + initY * distx, starty - initX * disty, 0), initX, initY, cardsSetup[initX, initY], false);
                }
                // After the last column initY wraps to 0 and the next row starts; once initX
                // reaches maxi the deal ends.
                initY++;
                if (initY >= maxj){
                    initY = 0;
                    initX++;
                    if (initX >= maxi){
                        needInitCards = false;
                        // With the tutorial, the HUD is hidden and every card except the hero's is
                        // moved to sorting layer "default" with order -5. canPlay stays false
                        // until HideTutorial restores the layers and sets it.
                        if (values.needTutorial) {                          //показать туториал
                            Instantiate(tutorial);
                            coinsText.gameObject.SetActive(false);
                            expText.gameObject.SetActive(false);
                            exitBtn.SetActive(false);
                            bossObjects.SetActive(false);
                            artefactUI.gameObject.SetActive(false);
                            for (int x = 0; x < maxi; x++) {
                                for (int y = 0; y < maxj; y++) {
                                    if (x != playerx || y != playery) {
                                        cards[x, y].GetComponent<MeshRenderer>().sortingLayerName = "default";
                                        cards[x, y].GetComponent<MeshRenderer>().sortingOrder = -5;
                                    }
                                }
                            }
                        }
                        else{
                            canPlay = true;
                        }
                    }
                }
            }
            else{
                initCountdown -= Time.deltaTime;
            }
        }
        // Refill cards are taken from the end of cardsList, so the most recently added is created
        // first. It shares initCountdown with the deal and uses a 0.2 s pace. Nothing is created
        // while canEndGame is set or canPlay is false.
        if (needCreateCard && cardsList.Count > 0 && !canEndGame && canPlay){       //добавление карт из стека
            CardInfo card = cardsList[cardsList.Count - 1];
            // The card waits until slotsState of its target slot is false. While the top entry
            // waits, every entry beneath it waits too.
            if (!slotsState[card.needx, card.needy]){
                if (initCountdown <= 0){
                    initCountdown = 0.2f;
                    NewCard(cardPositions[card.needx, card.needy], card.needx, card.needy, card.type, card.box);
                    cardsList.RemoveAt(cardsList.Count - 1);
                    if (cardsList.Count == 0) {
                        needCreateCard = false;
                    }
                }
                else {
                    initCountdown -= Time.deltaTime;
                }
            }
        }
        // Delayed fireballs leave in insertion order (index 0), one every 0.2 s.
        if (needInitFireballs && fballsInfo.Count > 0){         //создание отложенных фаерболов
            FireballInfo delayedFireball = fballsInfo[0];
            if (fballsCountdown <= 0){
                fballsCountdown = 0.2f;
                AddFireball(delayedFireball.direction, delayedFireball.position, delayedFireball.targetX, delayedFireball.targetY, delayedFireball.value);
                fballsInfo.RemoveAt(0);
                if (fballsInfo.Count == 0){
                    needInitFireballs = false;
                }
            }else{
                fballsCountdown -= Time.deltaTime;
            }
        }
        // Slots to clear are taken in insertion order, one every 0.1 s. Each slot is stored as a
        // Vector2, and its components are cast back to array indices.
        if (needClearSlot && clearList.Count > 0){              //очиста карт при перезагрузке
            Vector2 slot = clearList[0];
            if (clearCountdown <= 0){
                clearCountdown = 0.1f;
                slotsState[(int)slot.x, (int)slot.y] = false;
                clearList.RemoveAt(0);
                if (clearList.Count == 0){
                    needClearSlot = false;
                }
            }
            else{
                clearCountdown -= Time.deltaTime;
            }
        }

        //end setup
        if (canPlay){
            CheckInputs();
        }
        else if (canEndGame)                    // конец игры с перезарядкой 1 секунда
        {
            // Death is settled at most once per second. The first check is a roll from 0 to 99
            // against chanceToRes when pSkill6 is owned: with chanceToRes = 20, rolls 0–19 (20 %)
            // revive the hero.
            if (endCountdown <= 0){
                endCountdown = 1f;
                int rndnum = UnityEngine.Random.Range(0, 100);
                // Both revive paths show heartui on the hero and set its HP back to maxHP. Only
                // the second path uses up canRevive and artefact2.
                if (values.pSkill6 > 0 && rndnum < values.chanceToRes)
                {
                    Instantiate(heartui, cardPositions[playerx, playery], Quaternion.identity);
                    canEndGame = false;
                    canPlay = true;
                    cards[playerx, playery].GetComponent<BaseCard>().setHP(cards[playerx, playery].GetComponent<BaseCard>().maxHP, false, false);
                }else if (canRevive){
                    AudioManager.instance.PlaySound("Crack");
                    Instantiate(heartui, cardPositions[playerx, playery], Quaternion.identity);
                    values.artefact2 = false;
                    artefactUI.UpdateArtefacts();
                    canRevive = false;
                    canEndGame = false;
                    canPlay = true;
                    cards[playerx, playery].GetComponent<BaseCard>().setHP(cards[playerx, playery].GetComponent<BaseCard>().maxHP, false, false);
                }
                else{
                    // With no revive, the current hero's death count goes up and the run ends with
                    // the end menu. A hero id outside 1–5 adds no death.
                    if (currentHero == 1) {
                        values.knightTotalDeaths++;
                    }
                    else if (currentHero == 2) {
                        values.wolfTotalDeaths++;
                    }
                    else if(currentHero == 3) {
                        values.necrTotalDeaths++;
                    }
                    else if (currentHero == 4) {
                        values.bersTotalDeaths++;
                    }
                    else if (currentHero == 5) {
                        values.valkTotalDeaths++;
                    }
                    EndGame(true);
                }
            }
            else{
                endCountdown -= Time.deltaTime;
            }
        }
        // canMove is recomputed only when no refill cards are pending and every effect flag below
        // is false. Even then, it stays false if any slotsState entry is false; on a 3x3 board,
        // one false slot out of nine keeps it false. The timers below clear those flags over time.
        if (!canMove){
            if (cardsList.Count == 0 && !isOpening && !isOnFire && !isOnLight && !isReloading
                && !skill1Pressed && !skill2Pressed && !waitForEggs && !waitForZombies && !isNestHit
                && !isMeteorActive && !isBee && !waitFireArt && !waitForArmg)
            {
                canMove = true;
                for (int x = 0; x < maxi; x++){
                    for (int y = 0; y < maxj; y++){
                        if (slotsState[x,y] == false){
                            canMove = false;
                        }
                    }
                }
            }
            // The bee effect clears itself 1.5 s after it starts, and the timer re-arms to 1.5.
            if (isBee){
                if (beecountdown <= 0) {
                    beecountdown = 1.5f;
                    isBee = false;
                }
                else {
                    beecountdown -= Time.deltaTime;
                }
            }
            // The meteor flag clears 1.5 s after canMeteorOff is raised, not when the meteor
            // starts.
            if (isMeteorActive && canMeteorOff){
                if (meteorCountdown <= 0) {
                    meteorCountdown = 1.5f;
                    canMeteorOff = false;
                    isMeteorActive = false;
                }
                else {
                    meteorCountdown -= Time.deltaTime;
                }
            }
            // Eggs in eggsList are killed in order, one every 0.2 s. After the last one an extra
            // 0.8 s passes before waitForEggs clears, so canMove stays held. Each entry is cast to
            // EggsCard.
            if (waitForEggs){
                if (eggsList.Count > 0)
                {
                    EggsCard card = (EggsCard)eggsList[0];
                    if (waitForEggsCounter <= 0f)
                    {
                        card.KillCardEgg();
                        waitForEggsCounter = 0.2f;
                        eggsList.RemoveAt(0);
                        if (eggsList.Count == 0)
                        {
                            waitForEggsCounter = 0.8f;
                        }
                    }
                    else
                    {
                        waitForEggsCounter -= Time.deltaTime;
                    }
                }
                else
                {
                    if (waitForEggsCounter <= 0f)
                    {
                        waitForEggsCounter = 0.2f;
                        waitForEggs = false;
                    }
                    else
                    {
                        waitForEggsCounter -= Time.deltaTime;
                    }
                }
            }
            // Each zombie in turn plays an explosion, shows poison smoke (FX 7), spreads
            // PoisonCloud from its slot and is then killed, 0.2 s apart. A 1.5 s tail follows the
            // last zombie.
            if (waitForZombies){
                if (zombiesList.Count > 0){
                    EnemyCard card = (EnemyCard)zombiesList[0];
                    if (waitForZombieCounter <= 0f){
                        AudioManager.instance.PlaySound("Explosion");
                        addFX(7, card.curx, card.cury);
                        PoisonCloud(card.curx, card.cury);
                        card.KillCardZombie();
                        waitForZombieCounter = 0.2f;
                        zombiesList.RemoveAt(0);
                        if (zombiesList.Count == 0){
                            waitForZombieCounter = 1.5f;
                        }
                    }else{
                        waitForZombieCounter -= Time.deltaTime;
                    }
                }else{
                    if (waitForZombieCounter <= 0f){
                        waitForZombieCounter = 0.2f;
                        waitForZombies = false;
                    }
                    else{
                        waitForZombieCounter -= Time.deltaTime;
                    }
                }
            }            
            // Each armageddon target is killed and its slot queued for a new card from
            // GetNextCardTypeArmg. Those refills keep cardsList non-empty, so canMove waits for
            // them as well as for the 1.5 s tail.
            if (waitForArmg){
                if (armgList.Count > 0)
                {
                    BaseCard card = armgList[0];
                    if (waitForArmgCounter <= 0f)
                    {
                        card.KillCard();
                        AddCardToList(card.curx, card.cury, GetNextCardTypeArmg(), false);
                        waitForArmgCounter = 0.2f;
                        armgList.RemoveAt(0);
                        if (armgList.Count == 0)
                        {
                            waitForArmgCounter = 1.5f;
                        }
                    }
                    else
                    {
                        waitForArmgCounter -= Time.deltaTime;
                    }
                }
                else
                {
                    if (waitForArmgCounter <= 0f)
                    {
                        waitForArmgCounter = 0.2f;
                        waitForArmg = false;
                    }
                    else
                    {
                        waitForArmgCounter -= Time.deltaTime;
                    }
                }
            }
            // Fire mode ends 1.3 s after fballsLeft drops to zero or below; the count is clamped
            // back to 0.
            if (isOnFire && fballsLeft <= 0){
                if (offFire <= 0) {
                    fballsLeft = 0;
                    offFire = 1.3f;
                    isOnFire = false;
                }
                else {
                    offFire -= Time.deltaTime;
                }
            }
            // Lightning mode ends 1.4 s after lightsLeft runs out.
            if (isOnLight && lightsLeft <= 0){
                if (offLight <= 0) {
                    lightsLeft = 0;
                    offLight = 1.4f;
                    isOnLight = false;
                }
                else {
                    offLight -= Time.deltaTime;
                }
            }
            // Reload mode ends 1 s after reloadLeft runs out; ClearDesk adds one to reloadLeft for
            // each card it kills.
            if (isReloading && reloadLeft <= 0){
                if (offReload <= 0) {
                    reloadLeft = 0;
                    offReload = 1f;
                    isReloading = false;
                }
                else {
                    offReload -= Time.deltaTime;
                }
            }
            // Each skill keeps its pressed flag for 1 s, and that flag blocks canMove.
            if (skill1Pressed){                                                     // таймер навыков
                if (skill1Count <= 0) {
                    skill1Count = 1f;
                    skill1Pressed = false;
                }
                else {
                    skill1Count -= Time.deltaTime;
                }
            }
            if (skill2Pressed)
            {
                if (skill2Count <= 0)
                {
                    skill2Count = 1f;
                    skill2Pressed = false;
                    // For hero 1, the end of skill 2 also turns its rush off and re-sorts the hero
                    // renderer for its current slot.
                    if (currentHero == 1){
                        (cards[playerx,playery].GetComponent<BaseCard>() as Hero1Card).SetRushOff();
                        SetLayerAndOrder(cards[playerx, playery].GetComponent<MeshRenderer>(), playerx, playery);
                    }
                }
                else
                {
                    skill2Count -= Time.deltaTime;
                }
            }
        }else{
            // Runs only in frames that start with canMove already true. Each flag is cleared
            // before its call, so each request runs once, on an idle board.
            if (needCheckEggs){
                needCheckEggs = false;
                CheckEggs();
            }
            if (needArmCheck)
            {
                needArmCheck = false;
                ArmageddonDmg();
            }
        }
    }

    private void ShowlvlupUI()
    {
        needLvlUp = false;
        // The level-up screen opens only if the hero still has HP or a revive is available.
        // needLvlUp is cleared in either case.
        if (cards[playerx,playery].GetComponent<BaseCard>().value > 0 || canRevive)
        {
            isPaused = true;
            needShowLvlup = true;
            showlvlupcount = 1f;            
        }
    }

    public void EndGame(bool _needMenu){                                // конец игры
        // Clearing canEndGame stops Update from settling the death again.
        values.canAd = true;
        canEndGame = false;

        values.artefact1 = false;
        values.artefact2 = false;
        values.artefact3 = false;
        values.artefact4 = false;
        values.artefact5 = false;
        values.artefact6 = false;
        values.artefact7 = false;
        values.artefact8 = false;
        values.artefact9 = false; 
        values.artefact10 = false;
        values.artefact11 = false;
        values.artefact12 = false;
        values.artefact13 = false;
        values.artefact14 = false;
        values.artefact15 = false;
        values.artefact16 = false;

        values.slot1open = false;
        values.slot2open = false;
        values.slot3open = false;

        // Every artefact and slot flag is reset so the next run starts without them.
        values.canReroll = true;                // обновить артефакты и завершение умений, статистики
        values.needGenerate = true;
        
        // The 15 % bonus is truncated by the int cast. With curCoins = 250, 15 * 2.5 = 37.5
        // becomes 37, leaving 287.
        if (values.bonusGold15){
            curCoins += (int)(15 * (curCoins/100f));
        }

        if (values.bonusCrystals15){
            curCrystals += (int)(15 * (curCrystals / 100f));
        }

        values.curCoins += curCoins;
        values.curCrystals += curCrystals;

        // The score adds the coins and crystals after the bonuses to whatever cur_score already
        // held.
        cur_score += curCoins;
        cur_score += curCrystals;

        if (cur_score > values.maxScore){
            values.maxScore = cur_score;
        }

        // Hero 1, and any id outside 2–5, reports under the knight statistic.
        string heroName = "knightTop";
        if (currentHero == 2) {
            heroName = "werewolfTop";
        }else if(currentHero == 3) {
            heroName = "necromancerTop";
        }else if(currentHero == 4) {
            heroName = "berserkerTop";
        }else if(currentHero == 5) {
            heroName = "valkyrieTop";
        }
        // Leaderboard statistics are sent only while login is active. gameMode 1 and 2 choose the
        // 3x3 or 4x4 setter; other modes send nothing.
        if (SceneController.Instance.GetComponent<PlayFabLogin>().isLoginActive) {
            if (gameMode == 1){
                values.SetStatistic3x3(heroName, cur_score);
            }
            else if (gameMode == 2){
                values.SetStatistic4x4(heroName, cur_score);
            }
        }
        
        // The per-hero maximum level and maximum score only ever rise; gold and crystals add up
        // across runs.
        if (currentHero == 1){
            if (currentLevel > values.knightMaxLvl) {
                values.knightMaxLvl = currentLevel;
            }
            values.knightGoldEarned += curCoins;
            values.knightCrystalsEarned += curCrystals;
            if (cur_score > values.knightMaxScore) {
                values.knightMaxScore = cur_score;
            }
        }else if (currentHero == 2) {
            if (currentLevel > values.wolfMaxLvl) {
                values.wolfMaxLvl = currentLevel;
            }
            values.wolfGoldEarned += curCoins;
            values.wolfCrystalsEarned += curCrystals;
            if (cur_score > values.wolfMaxScore) {
                values.wolfMaxScore = cur_score;
            }
        }else if (currentHero == 3) {
            if (currentLevel > values.necrMaxLvl) {
                values.necrMaxLvl = currentLevel;
            }
            values.necrGoldEarned += curCoins;
            values.necrCrystalsEarned += curCrystals;
            if (cur_score > values.necrMaxScore) {
                values.necrMaxScore = cur_score;
            }
        }else if (currentHero == 4) {
            if (currentLevel > values.bersMaxLvl) {
                values.bersMaxLvl = currentLevel;
            }
            values.bersGoldEarned += curCoins;
            values.bersCrystalsEarned += curCrystals;
            if (cur_score > values.bersMaxScore) {
                values.bersMaxScore = cur_score;
            }
        }else if (currentHero == 5) {
            if (currentLevel > values.valkMaxLvl) {
                values.valkMaxLvl = currentLevel;
            }
            values.valkGoldEarned += curCoins;
            values.valkCrystalsEarned += curCrystals;
            if (cur_score > values.valkMaxScore) {
                values.valkMaxScore = cur_score;
            }
        }
        // Saves after every change above. With _needMenu the board and HUD are hidden and the end
        // menu is spawned over the scene; otherwise scene 4 is loaded.
        values.SaveData();
        if (_needMenu){
            for (int x = 0; x < maxi; x++) {
                for (int y = 0; y < maxj; y++) {
                    if (cards[x, y] != null) cards[x, y].SetActive(false);
                }
            }
            HideSkills();
            coinsText.gameObject.SetActive(false);
            expText.gameObject.SetActive(false);
            exitBtn.SetActive(false);
            bossObjects.SetActive(false);
            artefactUI.gameObject.SetActive(false);
            Instantiate(endGameMenu);
        }
        else{
            SceneController.Instance.ChangeScene(4);
        }
    }

    /// <summary>
    /// Places an effect prefab at the centre of slot (_curx, _cury), chosen by a type code. Types
    /// 2, 4, 5, 8, 10 and 11 also shake the camera, type 2 also plays "Smash", and the lightning of
    /// type 11 is destroyed after 0.4 s. Any other code, such as 0 or 1, does nothing.
    /// </summary>
    public void addFX(int _type, int _curx, int _cury){
        if (_type == 2){
            AudioManager.instance.PlaySound("Smash");
            Instantiate(planksFX).transform.position = cardPositions[_curx, _cury];
            ShakeCamera();
        }
        else if (_type == 3){
            Instantiate(explosionFX).transform.position = cardPositions[_curx, _cury];
        }
        else if (_type == 4){
            Instantiate(sheepSmokeFX).transform.position = cardPositions[_curx, _cury];
            ShakeCamera();
        }
        else if (_type == 5){
            Instantiate(slashFX).transform.position = cardPositions[_curx, _cury];
            ShakeCamera();
        }
        else if (_type == 6){
            Instantiate(smokeRushFX).transform.position = cardPositions[_curx, _cury];
        }
        else if (_type == 7)
        {
            Instantiate(smokePoisonFX).transform.position = cardPositions[_curx, _cury];
        }
        else if (_type == 8)
        {
            Instantiate(clawsFX).transform.position = cardPositions[_curx, _cury];
            ShakeCamera();
        }else if (_type == 9)
        {
            Instantiate(haulFX).transform.position = cardPositions[_curx, _cury];
        }else if (_type == 10){
            Instantiate(hitEnemyFX).transform.position = cardPositions[_curx, _cury];
            ShakeCamera();
        }
        else if (_type == 11){
            var shit = Instantiate(rndLightning, cardPositions[_curx, _cury], Quaternion.identity);
            Destroy(shit, 0.4f);
            ShakeCamera();
        }
    }

    /// <summary>
    /// Every shake sends the same shared data to shakeTransform.
    /// </summary>
    public void ShakeCamera(){
        shakeTransform.AddShakeEvent(data);
    }

    public void AddCardToList(int _curx, int _cury, int _type, bool _box)               // добавить карту в стек ( для карт взамен тех что атакуют )
    {
        // Entries are appended and taken from the end, so the last one added is created first.
        cardsList.Add(new CardInfo(_curx, _cury, _type, _box));
        // The countdown is zeroed only when the queue was idle. A new batch then starts on the
        // next eligible frame, while a batch already running keeps its 0.2 s pace.
        if (!needCreateCard) {
            needCreateCard = true;
            initCountdown = 0f;
        }
    }

    /// <summary>
    /// Runs only while canMove is true. The arguments are replaced by a random slot that is not the
    /// hero's, so the loop ends only on a board with at least two slots.
    /// </summary>
    public void SwapCard(int _x2 = 0, int _y2 = 0)
    {
        if (canMove){
            canMove = false;
            bool gaveInts = false;
            while (!gaveInts) {
                _x2 = UnityEngine.Random.Range(0, maxi);
                _y2 = UnityEngine.Random.Range(0, maxj);
                if (playerx != _x2 || playery != _y2){
                    gaveInts = true;
                }
            }
            // Both cards get swapped coordinates and move targets, and both destination slots are
            // marked false. canMove stays false until those slots are set true again.
            BaseCard playerCard = cards[playerx, playery].GetComponent<BaseCard>();
            playerCard.curx = _x2;                                              // двигаем первую карту
            playerCard.cury = _y2;
            playerCard.needMove = true;
            playerCard.targetPos = cardPositions[_x2, _y2];
            slotsState[_x2, _y2] = false;
            SetLayerAndOrder(playerCard.GetComponent<MeshRenderer>(), playerCard.curx, playerCard.cury);
            BaseCard swapCard = cards[_x2, _y2].GetComponent<BaseCard>();
            swapCard.curx = playerx;                                            // двигаем вторую карту
            swapCard.cury = playery;
            swapCard.needMove = true;
            swapCard.targetPos = cardPositions[playerx, playery];
            slotsState[playerx, playery] = false;
            SetLayerAndOrder(swapCard.GetComponent<MeshRenderer>(), swapCard.curx, swapCard.cury);
            // The cards array entries are exchanged through a temporary. For example, with the
            // hero at (0,0) and the pick (2,1), the hero moves to cardPositions[2,1] and the other
            // card to [0,0].
            GameObject shit = cards[playerx, playery];
            cards[playerx, playery] = cards[_x2, _y2];
            cards[_x2, _y2] = shit;
            // FX 6 does not shake on its own, so ShakeCamera is called here. playerx and playery
            // change last because every line above uses the old hero slot.
            addFX(6, playerx, playery);
            ShakeCamera();
            playerx = _x2;
            playery = _y2;
        }
    }
    /// <summary>
    /// Runs only while canMove is true. Kills every card except the hero, bosses and chests, and
    /// queues a new card from GetNextCardType for each slot it empties. On a 3x3 board with one
    /// chest this kills 7 cards and adds 7 to reloadLeft. isReloading keeps canMove false until
    /// that count runs out.
    /// </summary>
    private void ClearDesk(){                                                   
        if (canMove){
            isReloading = true;
            canMove = false;
            for (int x = 0; x < maxi; x++){
                for (int y = 0; y < maxj; y++){
                    if (playerx != x || playery != y){
                        int sCardType = cards[x, y].GetComponent<BaseCard>().type;
                        if (sCardType != BOSS1_ID && sCardType != BOSS2_ID && sCardType != BOSS3_ID
                            && sCardType != BOSS4_ID && sCardType != BOSS5_ID && sCardType != BOSS_GOBLIN_ID
                            && sCardType != CHEST1_ID && sCardType != CHEST2_ID) {
                            cards[x, y].GetComponent<BaseCard>().KillCard();
                            AddCardToList(x, y, GetNextCardType(), false);
                            reloadLeft++;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the big label at once at the slot centre, with no queue.
    /// </summary>
    public void ShowBigLabel(int _value, bool _damage, bool _isArmor, int _x, int _y){
        GameObject shit = Instantiate(bigLabel, cardPositions[_x, _y], Quaternion.identity);
        BigLabel bf = shit.GetComponent<BigLabel>();
        bf.value = _value;
        bf.isDamage = _damage;
        bf.isArmor = _isArmor;
    }

    /// <summary>
    /// Armor labels sit up and to the left of the slot centre and value labels up and to the right.
    /// gameMode 1 uses larger offsets than other modes.
    /// </summary>
    public void ShowLabels(int _value, bool _damage, int _x, int _y, bool _isArmor = false){
        GameObject gg = Instantiate(labels, cardPositions[_x, _y], Quaternion.identity);
        Labels f = gg.GetComponent<Labels>();
        f.needNumbers = true;
        f.numbers = _value;
        f.isDamage = _damage;
        f.isArmor = _isArmor;
        if (_isArmor){
            if (gameMode == 1){
                gg.transform.position += new Vector3(-1f, 1.112f, 0);
            }
            else{
                gg.transform.position += new Vector3(-0.748f, 0.914f, 0);
            }
            
        }else{
            if (gameMode == 1){
                gg.transform.position += new Vector3(0.739f, 1.112f, 0);
            }
            else{
                gg.transform.position += new Vector3(0.55f, 0.914f, 0);
            }
        }
        // The label is created inactive and queued; Update reveals labels one every 0.5 s.
        gg.SetActive(false);
        labelsQ.Add(gg);
        needShowLabel = true;
    }

    /// <summary>
    /// Same placement as ShowLabels, but the label stays active and shows at once instead of
    /// joining the queue.
    /// </summary>
    public void ShowLabelsInst(int _value, bool _damage, int _x, int _y, bool _isArmor = false) {
        GameObject gg = Instantiate(labels, cardPositions[_x, _y], Quaternion.identity);
        Labels f = gg.GetComponent<Labels>();
        f.needNumbers = true;
        f.numbers = _value;
        f.isDamage = _damage;
        f.isArmor = _isArmor;
        if (_isArmor) {
            if (gameMode == 1) {
                gg.transform.position += new Vector3(-1f, 1.112f, 0);
            }
            else {
                gg.transform.position += new Vector3(-0.748f, 0.914f, 0);
            }

        }
        else {
            if (gameMode == 1) {
                gg.transform.position += new Vector3(0.739f, 1.112f, 0);
            }
            else {
                gg.transform.position += new Vector3(0.55f, 0.914f, 0);
            }
        }
    }

    /// <summary>
    /// Reverses the tutorial setup in Update: the HUD comes back, every card except the hero's gets
    /// its slot layer and order again, and canPlay enables input and refills.
    /// </summary>
    public void HideTutorial(){                             // закрыть туториал
        values.needTutorial = false;
        coinsText.gameObject.SetActive(true);
        expText.gameObject.SetActive(true);
        exitBtn.SetActive(true);
        bossObjects.SetActive(true);
        artefactUI.gameObject.SetActive(true);
        for (int x = 0; x < maxi; x++) {
            for (int y = 0; y < maxj; y++) {
                if (x != playerx || y != playery) {
                    SetLayerAndOrder(cards[x, y].GetComponent<MeshRenderer>(), x, y);
                }
            }
        }
        canPlay = true;
    }

    public void ResumeAfterLock(bool _win){
        // Restores the game speed stored in values.targetTimeScale.
        Time.timeScale = values.targetTimeScale;
        if (_win)                                                       // контроллируем открытие сундука
        {
        }else{                                                            // контролируем переход на новый слой
            // On a loss the hero takes 1 damage, except hero 4 when hero4CurBracer is 2. The label
            // goes on the armor side if the hero has any armor, and on the HP side otherwise.
            if (currentHero == 4) {
                if (values.hero4CurBracer != 2) {
                    BaseCard mCard = cards[playerx, playery].GetComponent<BaseCard>();
                    if (mCard.armor > 0) {
                        ShowLabels(1, true, playerx, playery, true);
                    }
                    else {
                        ShowLabels(1, true, playerx, playery, false);
                    }
                    mCard.setHP(mCard.value - 1, true, true);
                }
            }
            else {
                BaseCard mCard = cards[playerx, playery].GetComponent<BaseCard>();
                if (mCard.armor > 0){
                    ShowLabels(1, true, playerx, playery, true);
                }
                else{
                    ShowLabels(1, true, playerx, playery, false);
                }
                mCard.setHP(mCard.value - 1, true, true);
            }            
        }
        canMove = true;
        isPaused = false;
        needNextMove = true;
        // Reactivates every card, with no null check. On a win, a chest at (curChestX, curChestY)
        // is killed and isOpening is set, and canMove and needNextMove are cleared so the board
        // waits for the chest to open.
        for (int x = 0; x < maxi; x++){
            for (int y = 0; y < maxj; y++){
                cards[x, y].SetActive(true);
                if (_win && x == curChestX && y == curChestY) {
                    if (cards[x, y].GetComponent<BaseCard>().type == CHEST1_ID || cards[x, y].GetComponent<BaseCard>().type == CHEST2_ID) {
                        canMove = false;
                        needNextMove = false;
                        isOpening = true;
                        cards[x, y].GetComponent<BaseCard>().KillCard();
                    }
                }
            }
        }
        ShowSkills();
        exitBtn.SetActive(true);
        coinsText.gameObject.SetActive(true);
        expText.gameObject.SetActive(true);
        bossObjects.SetActive(true);
        artefactUI.gameObject.SetActive(true);
        cameraLock.SetActive(false);
    }

    /// <summary>
    /// Hides every non-null card, the skills and the HUD, and sets isPaused so Update stops all
    /// queues and input.
    /// </summary>
    public void HideUI(){                   //для показа уровня увеличение
        for (int x = 0; x < maxi; x++){     // закрыть игровой экран для уровня
            for (int y = 0; y < maxj; y++){
                if (cards[x, y] != null) cards[x, y].SetActive(false);
            }
        }
        HideSkills();
        coinsText.gameObject.SetActive(false);
        expText.gameObject.SetActive(false);
        exitBtn.SetActive(false);
        bossObjects.SetActive(false);
        artefactUI.gameObject.SetActive(false);
        isPaused = true;
    }

    /// <summary>
    /// Assumes every slot holds a card. isPaused is not cleared here: needUnpause lets Update clear
    /// it 0.3 s later.
    /// </summary>
    public void ShowUI(){               // открыть игровой экран для уровня
        for (int x = 0; x < maxi; x++){
            for (int y = 0; y < maxj; y++){
                cards[x, y].SetActive(true);
            }
        }
        ShowSkills();
        exitBtn.SetActive(true);
        coinsText.gameObject.SetActive(true);
        expText.gameObject.SetActive(true);
        bossObjects.SetActive(true);
        artefactUI.gameObject.SetActive(true);
        unpuasecount = 0.3f;
        needUnpause = true;
    }

    /// <summary>
    /// Two calls raise bonusEnemyHP by one: curbonushp goes 0→1, then 1→0 with the increment. Four
    /// calls add 2.
    /// </summary>
    public void AddBonusEnemyHP() {
        if (curbonushp >= 1){
            curbonushp = 0;
            bonusEnemyHP++;
        }else{
            curbonushp++;
        }
    }

    /// <summary>
    /// _outBonus picks the upgrade, and _bonus usually doubles the step. Unlike ShowUI, this
    /// unpauses at once.
    /// </summary>
    public void CloselvlupUI(int _outBonus, bool _bonus) {      // закрыть на следующий уровень
        // HP upgrade also counts toward the enemy HP bonus. maxHP is capped at 50, but value rises
        // by the full step: maxHP 49 with _bonus becomes 50, while value 30 becomes 32.
        if (_outBonus == 1){        // hp некта и кнайта
            AddBonusEnemyHP();
            BaseCard mCard = cards[playerx, playery].GetComponent<BaseCard>();
            if (_bonus) {
                mCard.maxHP += 2;
                if (mCard.maxHP > 50) {
                    mCard.maxHP = 50;
                }
                mCard.value += 2;
                ShowBigLabel(2, false, false, playerx, playery);
            }
            else {
                mCard.maxHP ++;
                if (mCard.maxHP > 50) {
                    mCard.maxHP = 50;
                }
                mCard.value ++;
                ShowBigLabel(1, false, false, playerx, playery);
            }
            mCard.setHP(mCard.value, false, false);
        }
        else if (_outBonus == 2){       // armor wolf werewolf
            BaseCard mCard = cards[playerx, playery].GetComponent<BaseCard>();
            if (_bonus) {
                mCard.maxArmor += 2;
                if (mCard.maxArmor > 50) {
                    mCard.maxArmor = 50;
                }
                mCard.armor += 2;
                ShowBigLabel(2, false, true, playerx, playery);
            }
            else {
                mCard.maxArmor ++;
                if (mCard.maxArmor > 50) {
                    mCard.maxArmor = 50;
                }
                mCard.armor ++;
                ShowBigLabel(1, false, true, playerx, playery);
            }
            mCard.setArmor(mCard.armor);
        }else if(_outBonus == 3){       // restore hp
            // Full heal: value is set to maxHP.
            BaseCard mCard = cards[playerx, playery].GetComponent<BaseCard>();
            mCard.value = mCard.maxHP;
            mCard.setHP(mCard.value, false, false);
        }else if(_outBonus == 4){       // block chance
            // Block chance and food duration are run-level counters raised by 1, or by 2 with
            // _bonus.
            if (_bonus) {
                l_blockChance += 2;
            }
            else {
                l_blockChance++;
            }
            
        }else if(_outBonus == 5){       // food
            if (_bonus) {
                foodBuffDuration += 2;
            }
            else {
                foodBuffDuration ++;
            }
        }else if(_outBonus == 6){       // necro hp regen
            // The cast expects the hero card to be a Hero3Card.
            BaseCard mCard = cards[playerx, playery].GetComponent<BaseCard>();
            if (_bonus) {
                (mCard as Hero3Card).regenAmount += 2;
            }
            else {
                (mCard as Hero3Card).regenAmount++;
            }
        }else if(_outBonus == 7){       // convert armor to hp
            // The armor-to-HP ratio rises by 0.05, or by 0.1 with _bonus.
            if (_bonus) {
                l_hpToArmor += 0.1f;
            }
            else {
                l_hpToArmor += 0.05f;
            }
        }else if (_outBonus == 8){      // skill1 change
            // Skill 1 upgrade: damage for heroes 1, 4 and 5, and bonusCD for heroes 2 and 3.
            if (currentHero == 1) {
                if (_bonus) {
                    skill1hero1.damage += 2;
                }
                else {
                    skill1hero1.damage ++;
                }
            }else if(currentHero == 2) {
                if (_bonus) {
                    skill1hero2.bonusCD += 4;
                }
                else {
                    skill1hero2.bonusCD += 2;
                }
            }else if(currentHero == 3) {
                if (_bonus) {
                    skill1hero3.bonusCD += 4;
                }
                else {
                    skill1hero3.bonusCD += 2;
                }
            }else if(currentHero == 4) {
                if (_bonus) {
                    skill1hero4.damage += 4;
                }
                else {
                    skill1hero4.damage += 2;
                }
            }else if(currentHero == 5) {
                if (_bonus) {
                    skill1hero5.damage += 2;
                }
                else {
                    skill1hero5.damage ++;
                }
            }
        }else if(_outBonus == 9){           // skill2 change
            // Skill 2 upgrade: damage for hero 2, bonusCD for every other hero.
            if (currentHero == 1) {
                if (_bonus) {
                    skill2hero1.bonusCD += 4;
                }
                else {
                    skill2hero1.bonusCD += 2;
                }
            }else if(currentHero == 2) {
                if (_bonus) {
                    skill2hero2.damage += 2;
                }
                else {
                    skill2hero2.damage++;
                }
            }else if (currentHero == 3) {
                if (_bonus) {
                    skill2hero3.bonusCD += 4;
                }
                else {
                    skill2hero3.bonusCD += 2;
                }
            }else if (currentHero == 4) {
                if (_bonus) {
                    skill2hero4.bonusCD += 4;
                }
                else {
                    skill2hero4.bonusCD += 2;
                }
            }else if (currentHero == 5) {
                if (_bonus) {
                    skill2hero5.bonusCD += 4;
                }
                else {
                    skill2hero5.bonusCD += 2;
                }
            }
        }else if (_outBonus == 10){
            // Per-hero passive: armor regen for hero 1, howl for hero 2, meteor damage for hero 3,
            // HP regen for hero 4, h5_hpregenb for hero 5.
            if (currentHero == 1) {
                if (_bonus) {
                    l_regenArmor += 2;
                }
                else {
                    l_regenArmor ++;
                }
            }else if (currentHero == 2) {
                if (_bonus) {
                    l_howlBonus += 2;
                }
                else {
                    l_howlBonus ++;
                }
            }else if (currentHero == 3) {
                if (_bonus) {
                    l_meteorDamage += 2;
                }
                else {
                    l_meteorDamage++;
                }
            }else if (currentHero == 4) {
                if (_bonus) {
                    l_regenHP += 2;
                }
                else {
                    l_regenHP += 1;
                }
            }else if (currentHero == 5) {
                if (_bonus) {
                    h5_hpregenb += 2;
                }
                else {
                    h5_hpregenb++;
                }
            }
        }

        // Whatever the code, the board and HUD come back; a code outside 1–10 changes nothing
        // else.
        for (int x = 0; x < maxi; x++){
            for (int y = 0; y < maxj; y++){
                if (cards[x, y] != null) cards[x, y].SetActive(true);
            }
        }
        ShowSkills();
        exitBtn.SetActive(true);
        coinsText.gameObject.SetActive(true);
        expText.gameObject.SetActive(true);
        bossObjects.SetActive(true);
        artefactUI.gameObject.SetActive(true);
        isPaused = false;
    }
}
